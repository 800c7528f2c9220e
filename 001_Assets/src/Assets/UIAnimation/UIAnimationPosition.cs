/*
 * Tweens a GameObject's local position between two stored points using HOTween. SetParameters must
 * run first to capture the target's Transform, both positions and the duration; until then MoveTo
 * and MoveBack do nothing. Each call starts a tween from the object's current local position, so
 * MoveBack partway through a move heads back from wherever the object is.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 位置动画。
/// </summary>
public class UIAnimationPosition {

    private bool inited;                                    //参数是否已初始化
    private Vector3 from_position;                          //开始位置
    private Vector3 to_position;                            //结束位置
    private float move_time;                                //动画持续时间

    private string animation_id;                            //当前动画ID，用于速度很快的滑动
    private Transform mTrans;

    /// <summary>
    /// THIS! Caches the Transform component referenced by cachedTransform.
    /// </summary>
    Transform cachedTransform { get { return mTrans; } }

    public UIAnimationPosition() {

    }

    public void SetParameters(GameObject _target_object, Vector3 _from_position, Vector3 _to_position, float _move_time) {
        mTrans = _target_object.transform;
        from_position = _from_position;
        to_position = _to_position;
        move_time = _move_time;
        inited = true;
    }

    /// <summary>
    /// 移动到某个位置。
    /// </summary>
    public void MoveTo() {
        MoveToPosition(to_position);
    }

    /// <summary>
    /// 让对象移动到指定位置。
    /// </summary>
    public void MoveBack() {
        MoveToPosition(from_position);
    }

    /// <summary>
    /// 当前位置移动到某个位置。
    /// </summary>
    /// <param name="target_position"></param>
    private void MoveToPosition(Vector3 target_position) {
        if (!inited) {
            return;
        }
        // The tween is tagged with animation_id, and that same id is passed to
        // GOM.DestroyAnimatedById when the tween completes.
        HOTween.To(cachedTransform, move_time, new TweenParms().Prop("localPosition", target_position).Id(animation_id).OnComplete(GOM.DestroyAnimatedById, animation_id));
    }
}
