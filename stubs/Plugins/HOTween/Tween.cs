// Stand-in for HOTween's Tween, Tweener, TweenParms, TweenEvent, TweenDelegate, LoopType, IHOTweenComponent:
// a tween reads its target's named fields/properties when it starts and writes eased values every frame,
// after a delay and through loops, calling its callbacks with their parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween
{
	public enum LoopType { Restart, Yoyo, YoyoInverse }

	/// <summary>
	/// HOTween's IHOTweenComponent also declares playback members such as Play, Pause and Complete;
	/// this stub declares only Kill.
	/// </summary>
	public interface IHOTweenComponent
	{
		void Kill();
	}

	public class TweenEvent
	{
		public IHOTweenComponent tween { get; private set; }
		public object[] parms { get; private set; }
		internal TweenEvent(IHOTweenComponent tween, object[] parms) { this.tween = tween; this.parms = parms; }
	}

	// A callback and the parameters handed to it.
	struct Callback
	{
		public Delegate d; public object[] p;
		public Callback(Delegate d, object[] p) { this.d = d; this.p = p; }
	}

	public abstract class Tween : IHOTweenComponent
	{
		public string id { get; internal set; }
		bool isComplete, destroyed;
		internal float duration, delay;
		internal int loops = 1;
		internal LoopType loopType;
		public bool autoKillOnComplete { get; set; } = true;
		internal Func<float, float> ease;
		internal Callback onUpdate, onStepComplete, onComplete;
		float elapsed;
		bool started;
		int stepsDone;

		public void Kill() { if (destroyed) return; destroyed = true; HOTween.Remove(this); }

		internal abstract bool Alive();
		internal abstract void Startup();
		internal abstract void Apply(float t);

		// Moves the tween on by dt seconds: after the delay read the start values once, write the eased value of the current loop, fire callbacks.
		internal void Advance(float dt)
		{
			if (destroyed || isComplete) return;
			if (!Alive()) { Kill(); return; }
			elapsed += dt;
			if (elapsed < delay) return;
			if (!started) { started = true; Startup(); }
			float t = elapsed - delay;
			int total = loops < 0 ? int.MaxValue : Math.Max(loops, 1);
			bool end = duration <= 0f || (loops >= 0 && t >= duration * total);
			int loop = end ? (loops < 0 ? 0 : total - 1) : (int)(t / duration);
			float lt = end ? 1f : (t - loop * duration) / duration;
			bool back = loopType != LoopType.Restart && loop % 2 == 1;
			Apply(!back ? ease(lt) : loopType == LoopType.Yoyo ? ease(1f - lt) : 1f - ease(lt));
			Fire(onUpdate);
			for (int steps = end ? loop + 1 : loop; stepsDone < steps && !destroyed; stepsDone++) Fire(onStepComplete);
			if (!end) return;
			isComplete = true;
			try { Fire(onComplete); } finally { if (autoKillOnComplete) Kill(); }
		}

		void Fire(Callback c)
		{
			if (c.d is TweenDelegate.TweenCallback a) a();
			else if (c.d is TweenDelegate.TweenCallbackWParms b) b(new TweenEvent(this, c.p));
		}
	}

	public class Tweener : Tween
	{
		const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		public object target { get; private set; }
		readonly List<KeyValuePair<string, object>> props;
		readonly List<KeyValuePair<MemberInfo, ABSTweenPlugin>> running = new List<KeyValuePair<MemberInfo, ABSTweenPlugin>>();

		internal Tweener(object target, float duration, TweenParms p)
		{
			this.target = target; this.duration = duration; props = p.props; id = p.id; delay = p.delay; loops = p.loops; loopType = p.loopType;
			EaseType e = p.easeType; ease = t => Ease.Eval(e, t);
			onUpdate = p.onUpdate; onStepComplete = p.onStepComplete; onComplete = p.onComplete;
		}

		// A tween on a destroyed engine object stops.
		internal override bool Alive() { UnityEngine.Object o = target as UnityEngine.Object; return ReferenceEquals(o, null) || o; }

		internal override void Startup()
		{
			foreach (KeyValuePair<string, object> p in props)
			{
				MemberInfo m = null;
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType) m = (MemberInfo)t.GetProperty(p.Key, F) ?? t.GetField(p.Key, F);
				if (m == null) { Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property " + p.Key); continue; }
				PropertyInfo pi = m as PropertyInfo;
				object start = pi != null ? pi.GetValue(target) : ((FieldInfo)m).GetValue(target);
				ABSTweenPlugin plug = p.Value as ABSTweenPlugin ?? new PlugValue(p.Value);
				plug.Init(start, pi != null ? pi.PropertyType : ((FieldInfo)m).FieldType);
				running.Add(new KeyValuePair<MemberInfo, ABSTweenPlugin>(m, plug));
			}
		}

		internal override void Apply(float t)
		{
			foreach (KeyValuePair<MemberInfo, ABSTweenPlugin> r in running)
			{
				object v = r.Value.Eval(t);
				if (r.Key is PropertyInfo pi) pi.SetValue(target, v); else ((FieldInfo)r.Key).SetValue(target, v);
			}
		}
	}

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal string id = "";
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal Callback onUpdate, onStepComplete, onComplete;

		// The value is the end value, or a plug-in (a path) that the field moves along.
		public TweenParms Prop(string p_propName, object p_endValOrPlugin) { props.Add(new KeyValuePair<string, object>(p_propName, p_endValOrPlugin)); return this; }
		public TweenParms Id(string p_id) { id = p_id; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
		public TweenParms Ease(EaseType p_easeType) { easeType = p_easeType; return this; }
		public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
		/// <summary>
		/// HOTween also offers an OnUpdate overload that takes a TweenCallbackWParms with
		/// parameters; this stub accepts only the parameterless callback.
		/// </summary>
		public TweenParms OnUpdate(TweenDelegate.TweenCallback f) { onUpdate = new Callback(f, null); return this; }
		/// <summary>
		/// HOTween also offers an OnStepComplete overload that takes a parameterless TweenCallback;
		/// this stub accepts only the form that takes parameters.
		/// </summary>
		public TweenParms OnStepComplete(TweenDelegate.TweenCallbackWParms f, params object[] p) { onStepComplete = new Callback(f, p); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback f) { onComplete = new Callback(f, null); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms f, params object[] p) { onComplete = new Callback(f, p); return this; }
	}
}
