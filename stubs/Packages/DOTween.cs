// Stand-in for the DOTween tweening package: float tweens (DOTween.To, Transform.DOScaleX) that advance with the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	// Unset means the default curve (OutQuad).
	public enum Ease
	{
		Unset,
		Linear,
		OutQuad
	}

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

		// Reads the start value (once, on the first update or at completion).
		internal abstract void Startup();
		internal abstract void Apply(float easedPosition, bool atEnd);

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
			float t = elapsed / duration;
			// Only Linear and OutQuad exist here, and every other setting (Unset too, as DOTween's
			// default ease is OutQuad) gets OutQuad: at half the duration t is 0.5 and the eased
			// position is 1 - 0.25 = 0.75.
			Apply(ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t), false);
		}

		// Puts the value at its end, ends the tween and runs OnComplete.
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

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		static DOTween()
		{
			Host.onReset += ClearAll;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			FloatTweener tween = new FloatTweener(getter, setter, endValue, duration);
			EnsureRunner();
			tweens.Add(tween);
			return tween;
		}

		// Kills every tween of target (completing each first if complete); returns how many.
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

		static void EnsureRunner()
		{
			if (runner != null)
				return;
			GameObject go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideInHierarchy;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<DOTweenRunner>();
		}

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

	// Lives on a hidden DontDestroyOnLoad object, made again when destroyed.
	internal class DOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(this);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null)
				t.onComplete = action;
			return t;
		}

		// true: the tween runs on unscaled time.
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

	public static class ShortcutExtensions
	{
		// The transform is the tween's target.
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
