// Stand-in for the DOTween tweening package: float tweens (DOTween.To, Transform.DOScaleX) that advance with the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	/// <summary>A few easing curves; Unset means the default (OutQuad).</summary>
	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InBack,
		OutBack,
		InOutBack
	}

	/// <summary>A running tween. Made by DOTween.To or a shortcut such as DOScaleX.</summary>
	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal float elapsed;
		internal bool isIndependentUpdate;
		internal Ease ease = Ease.Unset;
		internal TweenCallback onComplete;
		internal bool active = true;
		internal bool started;

		/// <summary>The object DOTween.Kill(target) and the like find this tween by.</summary>
		public object Target { get { return target; } }

		/// <summary>Reads the start value (done once, on the first update or at completion).</summary>
		internal abstract void Startup();
		/// <summary>Sets the value for the eased position (0 = start, 1 = end).</summary>
		internal abstract void Apply(float easedPosition, bool atEnd);

		/// <summary>Moves the tween on by dt seconds; ends it when its duration is reached.</summary>
		internal void Advance(float dt)
		{
			if (!active)
				return;
			if (TargetDestroyed())
			{
				active = false;
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
			}
			elapsed += dt;
			if (duration <= 0f || elapsed >= duration)
			{
				Finish();
				return;
			}
			Apply(Easing.Evaluate(ease, elapsed / duration), false);
		}

		/// <summary>Puts the value at its end, ends the tween and runs OnComplete.</summary>
		internal void Finish()
		{
			if (!active)
				return;
			active = false;
			if (TargetDestroyed())
				return;
			if (!started)
			{
				started = true;
				Startup();
			}
			elapsed = duration;
			Apply(1f, true);
			if (onComplete != null)
				onComplete();
		}

		internal bool TargetDestroyed()
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			return !ReferenceEquals(unityTarget, null) && unityTarget == null;
		}
	}

	public abstract class Tweener : Tween
	{
	}

	/// <summary>Tweens a float through a getter and a setter.</summary>
	internal sealed class FloatTweener : Tweener
	{
		readonly DOGetter<float> getter;
		readonly DOSetter<float> setter;
		readonly float endValue;
		float startValue;

		internal FloatTweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
		}

		internal override void Startup()
		{
			startValue = getter();
		}

		internal override void Apply(float easedPosition, bool atEnd)
		{
			setter(atEnd ? endValue : startValue + (endValue - startValue) * easedPosition);
		}
	}

	internal static class Easing
	{
		const float Back = 1.70158f;

		internal static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: { float u = 1 - t; return 1 - u * u * u; }
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) * (-2 * t + 2) / 2;
				case Ease.InBack: return t * t * ((Back + 1) * t - Back);
				case Ease.OutBack: { float u = t - 1; return 1 + u * u * ((Back + 1) * u + Back); }
				case Ease.InOutBack:
				{
					float s = Back * 1.525f;
					if (t < 0.5f) { float a = 2 * t; return a * a * ((s + 1) * a - s) / 2; }
					float b = 2 * t - 2; return (b * b * ((s + 1) * b + s) + 2) / 2;
				}
				case Ease.OutQuad:
				case Ease.Unset:
				default:
					return 1 - (1 - t) * (1 - t);
			}
		}
	}

	/// <summary>Creation and control of tweens; keeps the live ones and the runner that moves them.</summary>
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		static DOTween()
		{
			Host.onReset += ClearAll;
		}

		/// <summary>Tweens a value from what getter reads now to endValue over duration seconds.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			FloatTweener tween = new FloatTweener(getter, setter, endValue, duration);
			Add(tween);
			return tween;
		}

		/// <summary>Kills every tween of target (completing each first if complete); returns how many.</summary>
		public static int Kill(object target, bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.active && ReferenceEquals(tween.target, target))
				{
					count++;
					if (complete)
						tween.Finish();
					tween.active = false;
				}
			}
			tweens.RemoveAll(t => !t.active);
			return count;
		}

		/// <summary>Completes every tween of target; returns how many.</summary>
		public static int Complete(object target)
		{
			return Kill(target, true);
		}

		/// <summary>True while target has a live tween.</summary>
		public static bool IsTweening(object target)
		{
			foreach (Tween tween in tweens)
				if (tween.active && ReferenceEquals(tween.target, target))
					return true;
			return false;
		}

		/// <summary>Kills every tween (without completing it); returns how many.</summary>
		public static int KillAll(bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tween.active)
					continue;
				count++;
				if (complete)
					tween.Finish();
				tween.active = false;
			}
			tweens.Clear();
			return count;
		}

		/// <summary>Number of live tweens.</summary>
		public static int TotalPlayingTweens()
		{
			int count = 0;
			foreach (Tween tween in tweens)
				if (tween.active)
					count++;
			return count;
		}

		internal static void Add(Tween tween)
		{
			EnsureRunner();
			tweens.Add(tween);
		}

		static void EnsureRunner()
		{
			if (runner != null)
				return;
			GameObject go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideInHierarchy;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<DOTweenRunner>();
		}

		/// <summary>Called once a frame by the runner.</summary>
		internal static void Update(DOTweenRunner caller)
		{
			if (!ReferenceEquals(caller, runner))
				return;
			float scaled = Time.deltaTime;
			float unscaled = Time.unscaledDeltaTime;
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tween.active)
					continue;
				try
				{
					tween.Advance(tween.isIndependentUpdate ? unscaled : scaled);
				}
				catch (Exception e)
				{
					tween.active = false;
					Debug.LogException(e);
				}
			}
			tweens.RemoveAll(t => !t.active);
		}

		static void ClearAll()
		{
			foreach (Tween tween in tweens)
				tween.active = false;
			tweens.Clear();
			runner = null;
		}
	}

	/// <summary>Moves the tweens each frame; lives on a DontDestroyOnLoad object made on demand.</summary>
	internal class DOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(this);
		}
	}

	/// <summary>Settings, chained on a tween and returning it.</summary>
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null)
				t.onComplete = action;
			return t;
		}

		/// <summary>true: the tween runs on unscaled time (ignores Time.timeScale).</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (t != null)
				t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			if (t != null)
				t.target = target;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null)
				t.ease = ease;
			return t;
		}
	}

	/// <summary>Control of one tween. Safe on null and on ended tweens.</summary>
	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active)
				return;
			if (complete)
				t.Finish();
			t.active = false;
		}

		public static void Complete(this Tween t)
		{
			if (t == null || !t.active)
				return;
			t.Finish();
		}

		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}
	}

	/// <summary>Shortcuts on engine objects.</summary>
	public static class ShortcutExtensions
	{
		/// <summary>Scales localScale.x from its current value to endValue; the transform is the target.</summary>
		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			Tweener tween = DOTween.To(
				() => target.localScale.x,
				x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; },
				endValue, duration);
			tween.target = target;
			return tween;
		}
	}
}
