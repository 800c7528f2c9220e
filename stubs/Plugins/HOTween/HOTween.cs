// Stand-in for HOTween's HOTween: starts, finds and kills tweens. Tweens advance by Time.deltaTime in the Update of a
// component on a "HOTween" GameObject made on first use (and made again, with the old tweens dropped, after the scene was torn down).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms) { return Add(new Tweener(p_target, p_duration, p_parms)); }

		// Goes to the value and back to where it started, swinging p_punchPeriod more times with decreasing reach.
		public static Tweener Punch(object p_target, float p_duration, TweenParms p_parms, float p_punchAmplitude, float p_punchPeriod)
		{
			Tweener t = new Tweener(p_target, p_duration, p_parms);
			t.ease = x => x >= 1f ? 0f : p_punchAmplitude * (1f - x) * Mathf.Sin(x * Mathf.PI * (1f + 2f * p_punchPeriod));
			return Add(t);
		}

		// Kills the given tween, or the tweens with the given id, or the tweens of the given target.
		public static void Kill(object p_tweenIdOrTarget)
		{
			foreach (Tween t in Snapshot()) if (t == p_tweenIdOrTarget || (p_tweenIdOrTarget is string s ? t.id == s : t is Tweener tw && Equals(tw.target, p_tweenIdOrTarget))) t.Kill();
		}

		public static List<IHOTweenComponent> GetTweensById(string p_id, bool p_includeNestedTweens) { return Snapshot().Where(t => t.id == p_id).Cast<IHOTweenComponent>().ToList(); }
		public static List<Tweener> GetTweenersByTarget(object p_target, bool p_includeNestedTweens) { return Snapshot().OfType<Tweener>().Where(t => Equals(t.target, p_target)).ToList(); }

		static Tweener Add(Tweener t)
		{
			lock (tweens)
			{
				if (!runner) { tweens.Clear(); runner = new GameObject("HOTween"); runner.AddComponent<HOTweenRunner>(); }
				tweens.Add(t);
			}
			return t;
		}

		internal static void Remove(Tween t) { lock (tweens) tweens.Remove(t); }
		static Tween[] Snapshot() { lock (tweens) return tweens.ToArray(); }
		// A callback that throws is logged, as the engine logs exceptions, and the other tweens go on.
		internal static void Step(float dt) { foreach (Tween t in Snapshot()) try { t.Advance(dt); } catch (System.Exception e) { Debug.LogException(e); } }
	}

	// The engine loop's hook: one frame of every running tween.
	public class HOTweenRunner : MonoBehaviour
	{
		void Update() { HOTween.Step(Time.deltaTime); }
	}
}
