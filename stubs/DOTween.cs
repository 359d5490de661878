// Replacement for the DOTween tweening library (DG.Tweening), which no registry serves: only the calls
// the game's scripts make, with linear easing. Tweens advance every frame from a component that this
// file creates itself; a duration of zero applies the end value at once.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
	public enum LoopType { Restart, Yoyo }
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public abstract class Tween
	{
		int loops = 1;
		LoopType loopType;
		float elapsed;
		internal bool relative, started;

		/// <summary>One loop's length.</summary>
		internal abstract float Length { get; }
		internal virtual bool TargetGone => false;

		/// <summary>Sets the tween to a time within one loop.</summary>
		internal abstract void Goto(float time);

		public Tween SetRelative()
		{
			relative = true;
			return this;
		}

		/// <summary>A count of -1 loops forever.</summary>
		public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		/// <summary>Moves the tween on by a step; false once its loops are done.</summary>
		internal bool Advance(float step)
		{
			elapsed += step;
			int loop = (int)(elapsed / Length);
			bool done = loops >= 0 && loop >= loops;
			if (done) loop = loops - 1;
			float time = done ? Length : elapsed - loop * Length;
			Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? Length - time : time);
			return !done;
		}
	}

	public class Tweener : Tween
	{
		readonly Object target;
		readonly DOGetter<Vector3> getter;
		readonly DOSetter<Vector3> setter;
		readonly float duration;
		readonly bool snapping;
		Vector3 from, to;

		internal Tweener(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.duration = duration;
			this.snapping = snapping;
			to = endValue;
			if (duration > 0) DOTween.Add(this);
			else Goto(0);
		}

		internal override float Length => duration;
		internal override bool TargetGone => target is not null && target == null;

		internal override void Goto(float time)
		{
			if (!started)
			{
				started = true;
				from = getter();
				if (relative) to += from;
			}
			// The interpolation is always linear here, whereas DOTween's default ease is OutQuad.
			Vector3 v = Vector3.Lerp(from, to, duration > 0 ? time / duration : 1);
			setter(snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v);
		}
	}

	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
		float duration, lastAppend;

		public Sequence Append(Tween t)
		{
			lastAppend = duration;
			return Insert(duration, t);
		}

		public Sequence Join(Tween t) => Insert(lastAppend, t);

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.Remove(t);
			items.Add((atPosition, t));
			duration = Mathf.Max(duration, atPosition + t.Length);
			return this;
		}

		public float Duration() => duration;

		internal override float Length => duration;

		/// <summary>Each tween that its start has reached (or that has started) is set to its own time.</summary>
		internal override void Goto(float time)
		{
			foreach ((float at, Tween tween) in items)
				if (time >= at || tween.started) tween.Goto(Mathf.Clamp(time - at, 0, tween.Length));
		}
	}

	public static class DOTween
	{
		static TweenDriver driver;

		/// <summary>
		/// The body is empty and ignores all its arguments, while DOTween's Init sets up its engine
		/// with these options.
		/// </summary>
		public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) { }

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			new Tweener(null, getter, setter, endValue, duration, false);

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			Add(s);
			return s;
		}

		internal static void Add(Tween t)
		{
			if (driver == null)
			{
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<TweenDriver>();
			}
			driver.tweens.Add(t);
		}

		internal static void Remove(Tween t) => driver?.tweens.Remove(t);
	}

	/// <summary>Advances the running tweens every frame; a tween whose target is destroyed is dropped.</summary>
	public class TweenDriver : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
				if (t.TargetGone || !t.Advance(Time.deltaTime)) tweens.Remove(t);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			new Tweener(t, () => t.position, v => t.position = v, endValue, duration, snapping);

		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration, snapping);

		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration, snapping);

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
			new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, false);

		public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
			new Tweener(t, () => t.localScale, v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0, endValue, 0), duration, false);
	}
}
