/*
 * Plays short HOTween animations that fly item sprites, count labels, gift prefabs and particles
 * across the UI, plus one drop-in effect in the game world, and shows a barn or silo capacity icon
 * that hides itself after a delay. Each move method creates or instantiates an object under
 * mUIAnimationParentObjectInUIRoot, sizes its sprite, builds a linear path whose middle point
 * comes from TangSinXRight or TangSinXLeft depending on which half of the screen the start lies
 * in, and starts a tween tagged with an id. That tween's OnComplete handler receives the id and
 * the object, kills the tweens with that id and destroys the object; the inventory, resource and
 * decor moves also call the caller's callback. The screen-half test reads sWidth, which is set
 * only once SetWork has run Init, so SetWork should be called before any path is built. Other code
 * reaches the component through the static get property.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System;

/// <summary>
/// A MonoBehaviour so that it can run the hide and delayed-destroy coroutines; its public object
/// fields must be assigned before the animation methods are called, since they are dereferenced
/// without checks.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    /// <summary>
    /// Set by UI_DoLoad after the first Init, so later SetWork calls do not re-read the screen
    /// size.
    /// </summary>
    public bool inited = false;
    public bool worked;

    /// <summary>
    /// Screen size cached by Init; GetItemMovingSide compares against sWidth / 2, so while it is
    /// still 0 every on-screen start counts as the right half.
    /// </summary>
    public int sWidth;
    public int sHeigth;

    //Parent Objects
    public GameObject mUIAnimationParentObjectInUIRoot;
    /// <summary>
    /// Parent for MoveItemToObject, whose sprite moves in game-world space; all other animated
    /// objects are placed under the UI root parent above.
    /// </summary>
    public GameObject mUIAnimationParentObjectInGameRoot;

    //Inventory Button objects
    public float mInventoryIconVisibleTime = 0;
    /// <summary>
    /// True while a Do_Hide_InventoryIcon coroutine is pending; it stops UI_DoVisible_InventoryIcon
    /// from starting a second one.
    /// </summary>
    public bool mInventoryIconVisible = false;
    /// <summary>
    /// Set when the icon is shown again while already visible; the pending coroutine then waits one
    /// more period instead of hiding.
    /// </summary>
    public bool mInventoryNewAddVisible = false;
    public GameObject mInventoryIconObject;
    public GameObject mInventoryIconParent;
    public GameObject mInventoryIconBarn;
    public GameObject mInventoryIconSilo;
    public UILabel mInventoryIconPbCountLabel;
    /// <summary>
    /// Rotated about z in UI_DoVisible_InventoryIcon to point at the current fill level.
    /// </summary>
    public GameObject mInventoryIconPbArrow;

    //link to UI panel
    public UIPanel panel;

    private int animatedCount;

    public UIAnimation()
    {
    }

    /// <summary>
    /// Runs the one-time initialisation through UI_DoLoad; the value argument does not change what
    /// happens.
    /// </summary>
    public void SetWork(bool value)
    {
        UI_DoLoad();
    }

    //funcs shortcut
    public static UIAnimation get
    {
        get
        {
            // Returns the shared instance kept by Singleton<UIAnimation>, so callers write
            // UIAnimation.get.Method(...).
            return Singleton<UIAnimation>.Instance;
        }
    }

    //wrapper to makes funcs simply
    private void UI_DoLoad()
    {
        // Guarantees Init runs at most once per component instance.
        if (!inited)
        {
            Init();
            inited = true;
        }
    }

    //init
    private void Init()
    {
        // Captures the size at the moment of the first SetWork; later resolution changes are not
        // picked up.
        sWidth = Screen.width;
        sHeigth = Screen.height;
    }

    // move item [UIView]
    public void MoveItemToPoint(string spriteName, Vector3 startWorldPosition, GameObject targetObjectToMove)
    {
        // The end point is read once here, so if the target object moves during the tween the
        // sprite still flies to where it was at the start.
        Vector3 end = targetObjectToMove.transform.position;

        // Converts the start from main-camera world space to UI-camera world space through screen
        // coordinates, so a point on a game object lands on the same pixel in the UI.
        Vector3 animationStartPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.mainCamera.WorldToScreenPoint(startWorldPosition));
        GameObject animatedObject = new GameObject("animatedObjectToProgressbar");

        // Copying the parent's local scale onto the child, rather than leaving it at one, is what
        // the sprite sizing below is measured against.
        animatedObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animatedObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animatedObject.transform.position = animationStartPosition;

        UI2DSprite currCObj = animatedObject.transform.GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        int max_size = 125;
        // Both branches set height to 125 and width from the aspect ratio; a 200x100 pixel-perfect
        // sprite becomes 250x125, a 100x200 one becomes 62x125 after truncation.
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        // Three points: start, a bend point, and the end; z is zeroed on each so the whole path
        // lies on the z = 0 plane.
        Vector3[] tweenPath = new Vector3[3];
        tweenPath[0] = animatedObject.transform.position;
        tweenPath[0] = new Vector3(tweenPath[0].x, tweenPath[0].y, 0);

        // Starts in the left half of the screen take the TangSinXRight bend and starts in the
        // right half take TangSinXLeft, so the arc curves away from the nearer screen edge.
        if (!GetItemMovingSide(animationStartPosition))
        {
            Vector3 lD;
            lD = TangSinXRight(animatedObject.transform.position, end) / 2;

            // Random.Range(0.2f, 0.2f) returns 0.2, so this branch shifts the bend point right by
            // a fixed 0.2 units.
            tweenPath[1] = lD + (new Vector3(UnityEngine.Random.Range(0.2f, 0.2f), 0));
        }
        else
        {
            Vector3 lD;
            lD = TangSinXLeft(animatedObject.transform.position, end) / 2;

            // In this branch the horizontal shift is random between -0.2 and 0.2, so repeated
            // flights from the right side take slightly different arcs.
            tweenPath[1] = lD + (new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0));
        }
        tweenPath[1] = new Vector3(tweenPath[1].x, tweenPath[1].y, 0);

        tweenPath[2] = end;
        tweenPath[2] = new Vector3(tweenPath[2].x, tweenPath[2].y, 0);
        // Integer ids fall in -10000..9999; the id is passed to the completion handler, which
        // kills tweens by it.
        string tweenId = UnityEngine.Random.Range(-10000, 10000).ToString();
        // Duration is random between 0.75 and 0.85 seconds; on completion DestroyAnimatedObject
        // gets the object as parms[0] and the id as parms[1].
        HOTween.To(animatedObject.transform, UnityEngine.Random.Range(0.75f, 0.85f), new TweenParms().Prop("position", new PlugVector3Path(tweenPath, PathType.Linear)).Id(tweenId).Ease(EaseType.EaseInOutCubic).OnComplete(DestroyAnimatedObject, animatedObject, tweenId));
    }

    // move item [UIView] animation speed, animation type
    public void MoveItemToPoint(string _spriteName, Vector3 _startPosition, GameObject _targetObject, float _animationSpeed, EaseType _animationType)
    {
        // Unlike the first overload, conversion and object creation go through CameraHandler and
        // GOM helpers, and the ease and duration come from the caller.
        Vector3 animationStartPosition = CameraHandler.get.WorldUIToMainCamera(_startPosition);
        GameObject animatedObject = GOM.SetToObjectValueParentObject("animatedObjectToProgressbar", mUIAnimationParentObjectInUIRoot, animationStartPosition);
        UI2DSprite sprite2d = animatedObject.transform.GetOrAddComponent<UI2DSprite>();
        sprite2d.sprite2D = ObjectPoolHandler.get.GetSprite(_spriteName);
        // Size is set by SpriteSize.SetMiddle with 150 instead of the inline 125 fitting used by
        // the other overloads.
        SpriteSize.SetMiddle(sprite2d, 150);

        // Uses the GameObject overload of CreatePosition, which reads the target's current
        // position as the end point.
        Vector3[] tweenPath = CreatePosition(animatedObject, animationStartPosition, _targetObject);
        string tweenId = GetRandomId();
        // Same completion contract as the first overload: object first, id second.
        HOTween.To(animatedObject.transform, _animationSpeed, new TweenParms().Prop("position", new PlugVector3Path(tweenPath, PathType.Linear)).Id(tweenId).Ease(_animationType).OnComplete(DestroyAnimatedObject, animatedObject, tweenId));
    }

    // move gift to point
    public void MoveGiftToPoint(string _spriteName, Vector3 _startPosition, GameObject _targetObject, float _animationSpeed, EaseType _animationType)
    {
        // Same start conversion as MoveItemToPoint, but the moving object is a prefab instance
        // with its own child sprite.
        Vector3 animationStartPosition = CameraHandler.get.WorldUIToMainCamera(_startPosition);

        // The gift prefab is looked up by name in ObjectPoolHandler and instantiated fresh for
        // each call; it is destroyed on completion, not returned to a pool.
        GameObject animatedObject = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animation_gather_gift")) as GameObject;
        GOM.SetToObjectValueParentObject(animatedObject, mUIAnimationParentObjectInUIRoot, animationStartPosition);
        // The sprite lives on a named child, so the prefab must keep a child called
        // ui_animation_gather_gift_main_sprite with a UI2DSprite on it.
        UI2DSprite sprite2d = GOM.FindInChild<UI2DSprite>(animatedObject, "ui_animation_gather_gift_main_sprite");
        sprite2d.sprite2D = ObjectPoolHandler.get.GetSprite(_spriteName);
        sprite2d.material = GOM.MaterialBySpriteName(sprite2d.sprite2D, false, false);
        // Gift sizing is delegated to SpriteSize.SetSpecialGiftSize rather than a fixed max size.
        SpriteSize.SetSpecialGiftSize(sprite2d);

        Vector3[] tweenPath = CreatePosition(animatedObject, animationStartPosition, _targetObject);
        string tweenId = GetRandomId();
        HOTween.To(animatedObject.transform, _animationSpeed, new TweenParms().Prop("position", new PlugVector3Path(tweenPath, PathType.Linear)).Id(tweenId).Ease(_animationType).OnComplete(DestroyAnimatedObject, animatedObject, tweenId));
    }

    //instance Particle
    public void InstanceParticle(string _name, Vector3 _position, Vector3 _scale, float _destroyTime)
    {
        // Places the particle prefab under the UI root at the given local position and scale; it
        // never moves, it only lives for _destroyTime seconds.
        GameObject particleObject = Instantiate(ObjectPoolHandler.get.GetPrefab(_name)) as GameObject;
        GOM.SetToObjectValueParentObjectLocalPosition(particleObject, mUIAnimationParentObjectInUIRoot, _scale, _position);
        // Destruction is timed by a coroutine on this component, so disabling or destroying this
        // component stops the timer and leaves the particle alive.
        DestroyAfterTime(particleObject, _destroyTime);
    }

    // move item[Vector3]
    public void MoveItemToPoint(string spriteName, Vector3 startWorldPosition, Vector3 targetPosition)
    {
        // The start is used as given, with no camera conversion, so callers must pass a position
        // already in UI-camera world space.
        Vector3 sTar = startWorldPosition;
        Vector3 end = targetPosition;

        // Built the same way as the GameObject overload: a bare object with a UI2DSprite fitted to
        // height 125.
        GameObject objTofly = new GameObject("animatedObjectToProgressbar");
        objTofly.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        objTofly.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        objTofly.transform.position = sTar;
        UI2DSprite currCObj = objTofly.transform.GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        int max_size = 125;
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        Vector3[] path = new Vector3[3];
        path[0] = objTofly.transform.position;
        path[0] = new Vector3(path[0].x, path[0].y, 0);

        // Side choice is made on the raw start position, which here is already in UI space.
        if (!GetItemMovingSide(sTar))
        {
            Vector3 lD;
            lD = TangSinXRight(objTofly.transform.position, end) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(0.2f, 0.2f), 0));
        }
        else
        {
            Vector3 lD;
            lD = TangSinXLeft(objTofly.transform.position, end) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0));
        }
        path[1] = new Vector3(path[1].x, path[1].y, 0);

        path[2] = end;
        path[2] = new Vector3(path[2].x, path[2].y, 0);
        string id = UnityEngine.Random.Range(-10000, 10000).ToString();
        // Ease is fixed at EaseInOutCubic in this overload; the next overload is identical except
        // the caller supplies the ease.
        HOTween.To(objTofly.transform, UnityEngine.Random.Range(0.75f, 0.85f), new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(DestroyAnimatedObject, objTofly, id));
    }
    // move item [Vector3]
    public void MoveItemToPoint(string spriteName, Vector3 startWorldPosition, Vector3 targetPosition, EaseType type)
    {
        // Differs from the previous overload only in taking the ease type from the caller.
        Vector3 sTar = startWorldPosition;
        Vector3 end = targetPosition;

        GameObject objTofly = new GameObject("animatedObjectToProgressbar");
        objTofly.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        objTofly.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        objTofly.transform.position = sTar;
        UI2DSprite currCObj = objTofly.transform.GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        int max_size = 125;
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        Vector3[] path = new Vector3[3];
        path[0] = objTofly.transform.position;
        path[0] = new Vector3(path[0].x, path[0].y, 0);

        if (!GetItemMovingSide(sTar))
        {
            Vector3 lD;
            lD = TangSinXRight(objTofly.transform.position, end) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(0.2f, 0.2f), 0));
        }
        else
        {
            Vector3 lD;
            lD = TangSinXLeft(objTofly.transform.position, end) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0));
        }
        path[1] = new Vector3(path[1].x, path[1].y, 0);

        path[2] = end;
        path[2] = new Vector3(path[2].x, path[2].y, 0);

        string id = UnityEngine.Random.Range(-10000, 10000).ToString();
        HOTween.To(objTofly.transform, UnityEngine.Random.Range(0.75f, 0.85f), new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(type).OnComplete(DestroyAnimatedObject, objTofly, id));
    }
    // move item[Vector3] AND count number
    public void MoveItemAndNumberToPoint(string spriteName, Vector3 startWorldPosition, Vector3 targetPosition, EaseType type, int count)
    {
        // Moves in a straight line to targetPosition with no bend point, carrying a count label
        // beside the sprite.
        Vector3 sTar = startWorldPosition;
        GameObject objTofly = new GameObject("animatedObjectToProgressbar");
        objTofly.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        objTofly.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        objTofly.transform.position = sTar;
        UI2DSprite currCObj = objTofly.transform.GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        int max_size = 125;
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        //ADD count to animation
        UILabel objlabel = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animation_number")).GetComponent<UILabel>();
        // The label is a child of the flying object, so it moves with it and is destroyed with it
        // when the tween finishes.
        objlabel.transform.parent = objTofly.transform;
        objlabel.transform.localScale = objTofly.transform.localScale;
        objlabel.transform.localPosition = new Vector3(-85, 0, 0);
        // Shown with a leading minus, for example count 3 shows as -3.
        objlabel.text = "-" + count;

        string id = UnityEngine.Random.Range(-10000, 10000).ToString();
        // A plain position tween, not a path, lasting 0.75 to 0.85 seconds; the object is
        // destroyed on completion.
        HOTween.To(objTofly.transform, UnityEngine.Random.Range(0.75f, 0.85f), new TweenParms().Prop("position", targetPosition).Id(id).Ease(type).OnComplete(DestroyAnimatedObject, objTofly, id));
    }
    /// <summary>
    /// move iem and number , - duration by speed
    /// </summary>
    /// <param name="speed_time"></param>
    /// <param name="item_size"></param>
    /// <param name="spriteName"></param>
    /// <param name="startWorldPosition"></param>
    /// <param name="targetPosition"></param>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void MoveItemAndNumberToPointByTime(float speed_time, int item_size,
                                             string spriteName,
                                             Vector3 startWorldPosition,
                                             Vector3 targetPosition,
                                             EaseType type,
                                             int count)
    {
        // Same as MoveItemAndNumberToPoint but the duration and sprite height come from the caller
        // and the sprite gets its material from GOM.MaterialBySpriteName.
        Vector3 sTar = startWorldPosition;
        GameObject objTofly = new GameObject("animatedObjectToProgressbar");
        objTofly.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        objTofly.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        objTofly.transform.position = sTar;
        UI2DSprite currCObj = objTofly.transform.GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();
        currCObj.material = GOM.MaterialBySpriteName(currCObj.sprite2D, false, false);

        //SET SIZE PARAMS
        int max_size = item_size;
        // Height is fitted to item_size; with item_size 80, a 200x100 sprite becomes 160x80.
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        //ADD count to animation
        UILabel objlabel = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animation_number")).GetComponent<UILabel>();
        objlabel.transform.parent = objTofly.transform;
        objlabel.transform.localScale = objTofly.transform.localScale;
        // The label sits 100 local units left of the sprite here, versus 85 in
        // MoveItemAndNumberToPoint.
        objlabel.transform.localPosition = new Vector3(-100, 0, 0);
        objlabel.text = "-" + count;


        string id = UnityEngine.Random.Range(-10000, 10000).ToString();
        // speed_time is the duration in seconds, not a speed; a larger value makes the flight
        // slower.
        HOTween.To(objTofly.transform, speed_time, new TweenParms().Prop("position", targetPosition).Id(id).Ease(type).OnComplete(DestroyAnimatedObject, objTofly, id));
    }
    // move sprite and label
    public void Move_SpriteAndLabel(string spriteName, Vector3 startWorldPosition, Vector3 targetPosition, EaseType type, int count)
    {
        // Moves a small sprite-and-label prefab to the target while fading it out; both tweens
        // last 0.5 seconds.
        Vector3 sTar = startWorldPosition;
        GameObject objTofly = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animtaion_sprite_and_label")) as GameObject;
        objTofly.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        objTofly.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        objTofly.transform.position = sTar;

        // The prefab needs children named sprite and label; GetOrAddComponent adds the widget if a
        // child lacks it.
        UI2DSprite currCObj = objTofly.transform.FindChild("sprite").GetOrAddComponent<UI2DSprite>();
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        int max_size = 50;
        // Fitted to height 50; a 100x50 sprite becomes 100x50, a 50x100 one becomes 25x50.
        if (currCObj.width > currCObj.height)
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)max_size;
            currCObj.width = (int)percent; currCObj.height = max_size;
        }

        //ADD count to animation
        UILabel objlabel = objTofly.transform.FindChild("label").GetOrAddComponent<UILabel>();
        objlabel.text = "-" + count;

        // UIViewTool's SetColorValue property is the fade target; Initialization(false, 0) is
        // called before the tween reads it.
        UIViewTool ut = objTofly.transform.GetOrAddComponent<UIViewTool>();
        ut.Initialization(false, 0);
        float animationTime = 0.5f;
        string id = GOM.RandomString();
        string id2 = UnityEngine.Random.Range(-10000, 10000).ToString();
        // The fade tween owns destruction: when it completes, the object is destroyed and tweens
        // with id are killed.
        HOTween.To(ut, animationTime, new TweenParms().Prop("SetColorValue", new Color32(1, 1, 1, 0)).Ease(EaseType.Linear).Id(id).OnComplete(DestroyAnimatedObject, objTofly, id));
        // The move tween only kills its own tween by id2; it does not destroy the object, leaving
        // that to the fade tween with the same duration.
        HOTween.To(objTofly.transform, animationTime, new TweenParms().Prop("position", targetPosition).Id(id2).Ease(type).OnComplete(DestroyAnimatedById, id2));
    }

    public void MoveItemToObject(string id, Transform objectGridPosition)
    {
        // Shorter overloads fill in sortingOrder 0 and value false and forward to the full
        // version.
        MoveItemToObject(id, objectGridPosition, 0);
    }

    public void MoveItemToObject(string id, Transform objectGridPosition, int sortingOrder)
    {
        MoveItemToObject(id, objectGridPosition, sortingOrder, false);
    }

    public void MoveItemToObject(string id, Transform objectGridPosition, int sortingOrder, bool value)
    {
        // The sprite is a SpriteRenderer in the game-world root, not a UI widget, so it draws by
        // sorting order among world sprites.
        GameObject animatedObject = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("addObectGridItem")) as GameObject;
        SpriteRenderer sprite = animatedObject.transform.FindChild("sprite").GetComponent<SpriteRenderer>();

        // The sprite name comes from the first InventoryType entry of the inventory record for id,
        // so that record must exist and have at least one entry.
        sprite.sprite = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(id).InventoryType[0].objectName);     
        sprite.material = GOM.MaterialBySpriteName(sprite.sprite, false, false);
        // Drawn at a fixed sorting order of 31000 whatever sortingOrder is passed.
        sprite.sortingOrder = 31000;
        animatedObject.transform.parent = mUIAnimationParentObjectInGameRoot.transform;
        // Starts 150.5 units above the grid position and drops straight down onto it.
        animatedObject.transform.position = objectGridPosition.transform.position + (new Vector3(0, 150.5f, 0));
        Vector3 targetPosition = (objectGridPosition.position);
        targetPosition = new Vector3(targetPosition.x, targetPosition.y, 0);
        string tweenId = UnityEngine.Random.Range(0, 10000).ToString();
        // The drop takes 0.5 seconds with EaseInOutCubic; ids here range 0..9999.
        HOTween.To(animatedObject.transform, 0.5f, new TweenParms().Prop("position", targetPosition).Ease(EaseType.EaseInOutCubic).Id(tweenId).OnComplete(DestroyAnimatedObject, animatedObject, tweenId));

    }

    //get item animation side from 2 points left or right
    private bool GetItemMovingSide(Vector3 startPosition)
    {
        // Returns true when the start is on the right half of the screen as seen by the UI camera.
        bool isRight = false;

        // With sWidth 1920 the threshold is 960 pixels, so a start at x = 960 counts as right;
        // integer division makes 1921 also give 960.
        if (CameraHandler.get.uiCamera.WorldToScreenPoint(startPosition).x >= sWidth / 2)
            isRight = true;

        return isRight;
    }

    // tangent as line
    public Vector3 TangSinXRight(Vector3 from, Vector3 to)
    {
        // Builds an offset point from the two endpoints; callers halve it to get the bend point of
        // a three-point path.
        Vector3 result = new Vector3();
        Vector3 v = new Vector3();

        // x = from.x + to.x - (from.y - to.y)·√3/2 and y = from.y + to.y - (to.x - from.x)·√3/2;
        // for from (0,0) and to (2,0) this gives (2, -1.732) before the clamp.
        result.x = from.x + to.x + (-(from.y - to.y) * Mathf.Sqrt(3) / 2);
        result.y = (from.y + to.y) + (-(to.x - from.x) * Mathf.Sqrt(3) / 2);

        if (from.y > 0.2f)
        {
            v = new Vector3(result.x / 3, result.y / 8, 0);
        }
        else
        {
            v = new Vector3(result.x / 3, result.y / 4, 0);
        }

        // The clamp keeps y at -0.8 or above, so after the caller halves it the bend point is
        // never below -0.4; the (2, -1.732) example becomes (2, -0.8), then (1, -0.4) once halved.
        if (result.y < -0.8f)
        {
            result.y = -0.8f;
        }

        // Only result is returned; callers divide by 2 and add a horizontal offset.
        return result;
    }
    // tangent as line
    public Vector3 TangSinXLeft(Vector3 from, Vector3 to)
    {
        Vector3 result = new Vector3();
        Vector3 v = new Vector3();

        // Mirror-style variant: x = from.x + to.x - (from.y + to.y)·√3/2 and y = from.y - to.y -
        // (to.x - from.x)·√3/2; for from (2,0) and to (0,0) it gives (2, 1.732), halved by the
        // caller to (1, 0.866).
        result.x = from.x + to.x + (-(from.y + to.y) * Mathf.Sqrt(3) / 2);
        result.y = (from.y - to.y) + (-(to.x - from.x) * Mathf.Sqrt(3) / 2);

        if (from.y > 0.2f)
        {
            v = new Vector3(result.x / 3, result.y / 8, 0);
        }
        else
        {
            v = new Vector3(result.x / 3, result.y / 4, 0);
        }

        // Same lower limit of -0.8 on y as the right-side variant.
        if (result.y < -0.8f)
        {
            result.y = -0.8f;
        }

        return result;
    }
    // destroy animation
    private void DestroyAnimatedObject(TweenEvent e)
    {
        // Expects parms[0] to be the animated GameObject and parms[1] the tween id, the order
        // every caller passes in OnComplete.
        if (e.parms != null)
        {
            if (e.parms[0] != null)
            {
                GameObject currObj = (GameObject)e.parms[0];
                GameObject.Destroy(currObj);

                if (currObj != null)
                {
                    GameObject.Destroy(currObj);
                }
            }
            // Kills every tween registered under the id so no tween keeps driving the destroyed
            // transform.
            if (e.parms[1] != null)
            {
                string id = e.parms[1].ToString();
                if (id != null)
                {
                    Tweener tween;
                    // GetTweensById with false matches the id exactly rather than as a substring.
                    foreach (Tweener tweener in HOTween.GetTweensById(id, false))
                    {
                        tween = tweener;
                        tween.Kill();
                    }
                }
            }
        }
    }

    //destory by tween id
    private void DestroyAnimatedById(TweenEvent e)
    {
        // Used where the object must survive the tween, such as Scale or the move half of
        // Move_SpriteAndLabel; it only kills the tweens with the id in parms[0].
        if (e.parms != null)
        {
            string id = e.parms[0].ToString();

            if (id != null)
            {
                Tweener tween;
                foreach (Tweener _tweener in HOTween.GetTweensById(id, false))
                {
                    tween = _tweener;
                    tween.Kill();
                }
            }
        }
    }

    //Inventory Icon Scale animation
    public void mInventoryIconBarnScale()
    {
        // Pops the barn icon to 1.5x and eases it back to normal size over 0.25 seconds.
        get.Scale(mInventoryIconBarn.transform, new Vector3(1.5f, 1.5f, 1.5f), 0.25f);
    }
    public void mInventoryIconSiloScale()
    {
        // Same pop animation as the barn icon, applied to the silo icon.
        get.Scale(mInventoryIconSilo.transform, new Vector3(1.5f, 1.5f, 1.5f), 0.25f);
    }

    // set active main inventory animation icon
    public void UI_DoVisible_InventoryIcon(string type)
    {
        // Any type other than barn or silo leaves both icons and the label unchanged but still
        // shows the container and runs the hide timer.
        if (type == "barn")
        {
            mInventoryIconBarn.SetActive(true);
            mInventoryIconSilo.SetActive(false);
            mInventoryIconPbCountLabel.text = InventoryHandler.get.barnInventoriesCount.ToString() + " / " + InventoryHandler.get.BarnMaxSize.ToString();

            //set pb arrow position by count
            float z = -(0.3f * (InventoryHandler.get.barnInventoriesCount / ((float)InventoryHandler.get.BarnMaxSize / 100)));
            // Rotation is 7 minus 0.3 degrees per percent full; 40 of 80 is 50%, giving z = -15
            // and an angle of -8 degrees, and a full store gives -23 degrees.
            mInventoryIconPbArrow.transform.localRotation = Quaternion.Euler(0, 0, 7 + z);
        }
        else if (type == "silo")
        {
            mInventoryIconBarn.SetActive(false);
            mInventoryIconSilo.SetActive(true);
            mInventoryIconPbCountLabel.text = InventoryHandler.get.siloInventoriesCount.ToString() + " / " + InventoryHandler.get.SiloMaxSize.ToString();

            //set pb arrow position by count
            float z = -(0.3f * (InventoryHandler.get.siloInventoriesCount / ((float)InventoryHandler.get.SiloMaxSize / 100)));
            mInventoryIconPbArrow.transform.localRotation = Quaternion.Euler(0, 0, 7 + z);
        }
        // Each call resets the visible period to 2 seconds before the coroutine reads it.
        mInventoryIconVisibleTime = 2;

        // Only the first call in a visible period starts the hide coroutine; later calls just flag
        // that the period should be extended.
        if (!mInventoryIconVisible)
        {
            mInventoryIconObject.SetActive(true);
            StartCoroutine(Do_Hide_InventoryIcon());
            mInventoryIconVisible = true;
        }
        else
        {
            // The pending coroutine sees this flag when its wait ends and waits again instead of
            // hiding.
            mInventoryNewAddVisible = true;
        }
    }
    IEnumerator Do_Hide_InventoryIcon()
    {
        // The delay is read when the wait starts, so changes to mInventoryIconVisibleTime during
        // the wait apply only to the next wait.
        yield return new WaitForSeconds(mInventoryIconVisibleTime);

        // With no new add since the last wait, the container and both icons are hidden and the
        // state resets so the next show starts a fresh timer.
        if (!mInventoryNewAddVisible)
        {
            mInventoryIconObject.SetActive(false);
            mInventoryIconBarn.SetActive(false);
            mInventoryIconSilo.SetActive(false);
            mInventoryIconVisible = false;
        }
        else
        {
            // The new coroutine runs until its first wait before the flag is cleared below, so it
            // only checks the flag after a full new period; one more show during that time extends
            // it again.
            StartCoroutine(Do_Hide_InventoryIcon());
            mInventoryNewAddVisible = false;
        }
    }

    // move from UI ungrid to grid [click to inventory mode]
    public void MoveInventoryItem(string spriteName, Vector3 startWorldPosition, Vector3 targetWorldPosition, Action returnMethod, int count, bool fromUI = false)
    {
        // With fromUI true the start is taken as UI-space already; otherwise it is converted from
        // main-camera world space.
        Vector3 start = fromUI ? startWorldPosition : CameraHandler.get.WorldUIToMainCamera(startWorldPosition);
        Vector3 end = targetWorldPosition;

        GameObject animationObject = new GameObject(spriteName);
        animationObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animationObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animationObject.transform.position = start;

        // Sprite fitted so its longer side is 125, drawn in the layer and depth of panel.
        CreateSprite(spriteName, animationObject, 125);
        CreateNumber(animationObject, count);
        // Uses the Vector3 overload of CreatePosition, so the end point is fixed when the path is
        // built.
        Vector3[] path = CreatePosition(animationObject, start, end);

        // A GUID id keeps this tween's id distinct from other running animations, so the
        // completion kill touches only this tween.
        string id = Guid.NewGuid().ToString();
        // On completion CompleteMoveInventoryItem receives id, returnMethod and the object in that
        // order; the flight lasts 0.95 to 1.15 seconds.
        HOTween.To(animationObject.transform, UnityEngine.Random.Range(0.95f, 1.15f), new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(CompleteMoveInventoryItem, id, returnMethod, animationObject));
    }

    // move from world mysterybox movement object to inventory
    public void MoveInventoryItemFromMysteryBox(string spriteName, Vector3 startWorldPosition, Vector3 targetWorldPosition, Action returnMethod, int count, bool fromUI = false)
    {
        // Same as MoveInventoryItem but with a 250 sprite and a fixed 3-second flight.
        Vector3 start = fromUI ? startWorldPosition : CameraHandler.get.WorldUIToMainCamera(startWorldPosition);
        Vector3 end = targetWorldPosition;
        GameObject animationObject = new GameObject(spriteName);
        animationObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animationObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animationObject.transform.position = start;

        CreateSprite(spriteName, animationObject, 250);
        CreateNumber(animationObject, count);

        Vector3[] path = CreatePosition(animationObject, start, end);
        string id = Guid.NewGuid().ToString();

        // Same completion order: id, callback, object.
        HOTween.To(animationObject.transform, 3, new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(CompleteMoveInventoryItem, id, returnMethod, animationObject));
    }

    // move from UI ungrid to grid [click to inventory mode]
    public void MoveResourceItem(string spriteName, Vector3 startWorldPosition, Vector3 targetWorldPosition, Action<int> returnMethod, int count, bool fromUI = false)
    {
        // Like MoveInventoryItem, but the callback takes the count, and the flight lasts 1.25 to
        // 1.45 seconds.
        Vector3 start = fromUI ? startWorldPosition : CameraHandler.get.WorldUIToMainCamera(startWorldPosition);
        Vector3 end = targetWorldPosition;
        GameObject animationObject = new GameObject(spriteName);
        animationObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animationObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animationObject.transform.position = start;

        CreateSprite(spriteName, animationObject, 125);
        CreateNumber(animationObject, count);

        Vector3[] path = CreatePosition(animationObject, start, end);

        string id = Guid.NewGuid().ToString();

        // Passes id, returnMethod, count and the object; CompleteMoveResourceItem relies on that
        // order and on count being an int.
        HOTween.To(animationObject.transform, UnityEngine.Random.Range(1.25f, 1.45f), new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(CompleteMoveResourceItem, id, returnMethod, count, animationObject));
    }

    // move from world mysterybox movement object to inventory
    public void MoveResourceItemFromMysteryBox(string spriteName, Vector3 startWorldPosition, Vector3 targetWorldPosition, Action<int> returnMethod, int count, bool fromUI = false)
    {
        Vector3 start = fromUI ? startWorldPosition : CameraHandler.get.WorldUIToMainCamera(startWorldPosition);
        Vector3 end = targetWorldPosition;
        GameObject animationObject = new GameObject(spriteName);
        animationObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animationObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animationObject.transform.position = start;

        CreateSprite(spriteName, animationObject, 250);
        // Uses the larger label so the number stays readable next to the 250 sprite.
        CreateNumberLarger(animationObject, count);

        Vector3[] path = CreatePosition(animationObject, start, end);
        string id = Guid.NewGuid().ToString();

        HOTween.To(animationObject.transform, 3f, new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(CompleteMoveResourceItem, id, returnMethod, count, animationObject));
    }

    // move from UI ungrid to grid [click to inventory mode]
    public void MoveDecorItem(string spriteName, Vector3 startWorldPosition, Vector3 targetWorldPosition, Action<int> returnMethod = null, int count = 1, bool fromUI = false)
    {
        // Defaults allow calling with only the sprite and positions; a null returnMethod means no
        // callback, and count defaults to 1.
        Vector3 start = fromUI ? startWorldPosition : CameraHandler.get.WorldUIToMainCamera(startWorldPosition);
        Vector3 end = targetWorldPosition;
        GameObject animationObject = new GameObject(spriteName);
        animationObject.transform.parent = mUIAnimationParentObjectInUIRoot.transform;
        animationObject.transform.localScale = mUIAnimationParentObjectInUIRoot.transform.localScale;
        animationObject.transform.position = start;

        CreateSprite(spriteName, animationObject, 200);
        CreateNumber(animationObject, count);

        // Decor items fly in a straight two-point line with no bend point.
        Vector3[] path = CreateDecorPosition(animationObject, start, end);
        string id = Guid.NewGuid().ToString();

        HOTween.To(animationObject.transform, UnityEngine.Random.Range(1.15f, 1.35f), new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(CompleteMoveResourceItem, id, returnMethod, count, animationObject));
    }

    // crop sprite and resize
    private void CreateSprite(string spriteName, GameObject _object, int middleSize)
    {
        // AddComponent, not GetOrAddComponent, so it expects a fresh object with no UI2DSprite
        // yet.
        UI2DSprite currCObj = _object.AddComponent<UI2DSprite>();
        // Taking layer and depth from panel makes the sprite render in that panel's camera and
        // draw order.
        currCObj.gameObject.layer = panel.gameObject.layer;
        currCObj.sprite2D = ObjectPoolHandler.get.GetSprite(spriteName);
        currCObj.material = GOM.MaterialBySpriteName(currCObj.sprite2D, false, false);
        currCObj.depth = panel.depth;
        currCObj.MakePixelPerfect();

        //SET SIZE PARAMS
        if (currCObj.width > currCObj.height)
        {
            // Fits the longer side to middleSize keeping the aspect ratio: 300x150 with middleSize
            // 125 becomes 125x62, and 100x200 becomes 62x125.
            float percent = (float)currCObj.height / (float)currCObj.width * (float)middleSize;
            currCObj.height = (int)percent; currCObj.width = middleSize;
        }
        else
        {
            float percent = (float)currCObj.width / (float)currCObj.height * (float)middleSize;
            currCObj.width = (int)percent; currCObj.height = middleSize;
        }
    }

    // create and set animation count number text
    private void CreateNumber(GameObject _parentObject, int count)
    {
        // The label prefab is instantiated fresh each time and destroyed with its parent object
        // when the animation completes.
        GameObject label = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animation_just_number")) as GameObject;

        label.transform.parent = _parentObject.transform;
        label.transform.localScale = _parentObject.transform.localScale;
        // Placed 125 local units left of the sprite centre, matching the 125 sprite size used by
        // most callers.
        Vector3 position = new Vector3(-125, 0, 0);

        label.transform.localPosition = position;

        UILabel currentLabel = label.GetComponent<UILabel>();
        currentLabel.gameObject.layer = panel.gameObject.layer;
        // One depth above the sprite so the number draws on top of it.
        currentLabel.depth = panel.depth + 1;
        currentLabel.text = "+" + count;
    }
    // create and set animation count number text
    private void CreateNumberLarger(GameObject _parentObject, int count)
    {
        // Variant for the 250 mystery-box sprites: the label is further left and much larger.
        GameObject label = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("ui_animation_just_number")) as GameObject;

        label.transform.parent = _parentObject.transform;
        label.transform.localScale = _parentObject.transform.localScale;
        Vector3 position = new Vector3(-250, 0, 0);

        label.transform.localPosition = position;

        UILabel currentLabel = label.GetComponent<UILabel>();
        // Sets the widget size and font size to 200 but leaves layer and depth as they are in the
        // prefab.
        currentLabel.height = 200;
        currentLabel.width = 200;
        currentLabel.fontSize = 200;
        currentLabel.text = "+" + count;
    }
    // create movement position 
    private Vector3[] CreatePosition(GameObject _object, Vector3 startPos, Vector3 targetPos)
    {
        // Builds start, bend and end points for a Vector3 target; the start is the object's
        // current position, not startPos, which is only used for the side test.
        Vector3[] path = new Vector3[3];
        path[0] = _object.transform.position;
        // Zeroing z keeps all three points on one plane so the linear path does not also move in
        // depth.
        path[0] = new Vector3(path[0].x, path[0].y, 0);

        // Left-half starts bend with TangSinXRight plus a fixed 0.2 x offset; right-half starts
        // bend with TangSinXLeft plus a random offset of up to 0.2 either way.
        if (!GetItemMovingSide(startPos))
        {
            Vector3 lD;
            lD = TangSinXRight(_object.transform.position, targetPos) / 2;
            path[1] = lD + (new Vector3(UnityEngine.Random.Range(0.2f, 0.2f), 0));
        }
        else
        {
            Vector3 lD;
            lD = TangSinXLeft(_object.transform.position, targetPos) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0));
        }
        path[1] = new Vector3(path[1].x, path[1].y, 0);
        path[2] = targetPos;
        path[2] = new Vector3(path[2].x, path[2].y, 0);
        return path;
    }

    private Vector3[] CreateDecorPosition(GameObject _object, Vector3 startPos, Vector3 targetPos)
    {
        // Two points only, so the tween is a straight line from the object's current position to
        // the target at z = 0.
        Vector3[] path = new Vector3[2];
        path[0] = _object.transform.position;
        path[0] = new Vector3(path[0].x, path[0].y, 0);
        path[1] = targetPos;
        path[1] = new Vector3(path[1].x, path[1].y, 0);
        return path;
    }

    // create movement position  
    private Vector3[] CreatePosition(GameObject _object, Vector3 _startPosition, GameObject targetObject)
    {
        // Same as the Vector3 version but reads the target object's position, so it must be called
        // after the target exists.
        Vector3[] path = new Vector3[3];
        path[0] = _object.transform.position;
        path[0] = new Vector3(path[0].x, path[0].y, 0);

        if (!GetItemMovingSide(_startPosition))
        {
            Vector3 lD;
            lD = TangSinXRight(_object.transform.position, targetObject.transform.position) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(0.2f, 0.2f), 0));
        }
        else
        {
            Vector3 lD;
            lD = TangSinXLeft(_object.transform.position, targetObject.transform.position) / 2;

            path[1] = lD + (new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0));
        }
        path[1] = new Vector3(path[1].x, path[1].y, 0);

        path[2] = targetObject.transform.position;
        path[2] = new Vector3(path[2].x, path[2].y, 0);

        return path;
    }

    //kill inventory animation
    private void CompleteMoveInventoryItem(TweenEvent _event)
    {
        // Order matters: the tween is killed first, then the caller's callback runs, then the
        // object is destroyed, so the callback still sees the animated object.
        if (_event != null)
        {
            if (_event.parms.Length > 0)
            {
                string id = _event.parms[0].ToString();

                if (!string.IsNullOrEmpty(id))
                {
                    Tweener tween;
                    foreach (Tweener _tweener in HOTween.GetTweensById(id, false))
                    {
                        tween = _tweener;
                        tween.Kill();
                    }
                }
            }

            if (_event.parms.Length > 1)
            {
                // A null or non-Action callback is skipped silently.
                Action action = _event.parms[1] as Action;

                if (action != null)
                {
                    action();
                }
            }
            if (_event.parms.Length > 2)
            {
                // Destroys the animated object passed third in OnComplete.
                GameObject go = _event.parms[2] as GameObject;
                Destroy(go);
            }
        }
    }

    // kill resource animation
    private void CompleteMoveResourceItem(TweenEvent _event)
    {
        // Same sequence as CompleteMoveInventoryItem, but the callback takes an int and the object
        // is the fourth parameter.
        if (_event != null)
        {
            if (_event.parms.Length > 0)
            {
                string id = _event.parms[0].ToString();

                if (!string.IsNullOrEmpty(id))
                {
                    Tweener tween;
                    foreach (Tweener _tweener in HOTween.GetTweensById(id, false))
                    {
                        tween = _tweener;
                        tween.Kill();
                    }
                }
            }

            // The callback and count are read only when at least three parameters are present; the
            // count is unboxed from parms[2], so it must be an int.
            if (_event.parms.Length > 2)
            {
                Action<int> action = _event.parms[1] as Action<int>;
                int value = (int)_event.parms[2];

                if (action != null)
                {
                    action(value);
                }
            }
            if (_event.parms.Length > 3)
            {
                // The animated object is the fourth OnComplete parameter.
                GameObject go = _event.parms[3] as GameObject;
                Destroy(go);
            }
        }
    }
    //sacle hotween animation
    public void Scale(Transform _object, Vector3 _size, float _time)
    {
        // The object jumps to _size at the start and eases back to scale (1,1,1) over _time,
        // giving a pop effect.
        string id = Guid.NewGuid().ToString();
        // Ends at exactly one, so calling on an object with any other resting scale leaves it at
        // one.
        Vector3[] path = new Vector3[2] { _size, new Vector3(1, 1, 1) };
        HOTween.To(_object, _time, new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Linear)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(DestroyAnimatedById, id));
    }

    // get random id as int
    public string GetRandomId()
    {
        // Returns an id from GOM.IntToStringRandom over -10000 to 10000.
        return GOM.IntToStringRandom(-10000, 10000);
    }
    // destroy by timer
    public void DestroyAfterTime(GameObject targetDestroyObject, float _time)
    {
        // The coroutine runs on this component, so the timer stops if this component is disabled
        // or destroyed.
        StartCoroutine(DestroyAfterTimeCoroutine(targetDestroyObject, _time));
    }
    IEnumerator DestroyAfterTimeCoroutine(GameObject targetDestroyObject, float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(targetDestroyObject);
    }

    //instantiate game object from object pool
    public void InstantiatePoolObjectWorld(string objectPrefabName, string objectSpriteName, string objectText, Vector3 objectStartPosition)
    {
        //animation speed
        float speed = 1f;
        // World-space variant: the object is parented under GameObjectHandler's animation root,
        // not under the UI root.
        GameObject objectParent = GameObjectHandler.get.animationWorldItemsRoot;

        // instantiate pool object
        GameObject poolObject = GOM.InstantiatePoolObjectWorld(objectParent, objectStartPosition, Vector3.one, objectPrefabName);

        SpriteRenderer spriteInpool = poolObject.transform.FindChild("sprite").GetComponent<SpriteRenderer>();
        TextMesh label = poolObject.transform.FindChild("label").GetComponent<TextMesh>();

        spriteInpool.sprite = ObjectPoolHandler.get.GetSprite(objectSpriteName);
        label.text = objectText;

        spriteInpool.sortingOrder = 31000;

        string id = GOM.RandomString();
        // The target is start minus (0, -100, 0), so the object rises 100 units over 1 second; on
        // completion it is killed by id and destroyed.
        HOTween.To(poolObject.transform, speed, new TweenParms().Prop("position", objectStartPosition - new Vector3(0, -100, 0)).Id(id).Ease(EaseType.EaseInOutCubic).OnComplete(HotweenAnimationKillAndDestroyGameObject, id, poolObject));
    }
    public void HotweenAnimationKillAndDestroyGameObject(TweenEvent e)
    {
        // Expects the tween id at parms[0] and the GameObject at parms[1], the order passed by
        // InstantiatePoolObjectWorld.
        if (e.parms != null)
        {
            if (e.parms[0] != null)
            {
                Tweener tween;
                foreach (Tweener _tweener in HOTween.GetTweensById(e.parms[0].ToString(), false))
                {
                    tween = _tweener;
                    tween.Kill();
                }
            }
            if (e.parms.Length > 0)
            {
                if (e.parms[1] != null)
                {
                    GameObject go = e.parms[1] as GameObject;
                    Destroy(go);
                }
            }
        }
    }
}
