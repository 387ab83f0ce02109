// Stand-in for DOTween (DG.Tweening): tweens that move a value each engine frame over their duration (every ease is linear here).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum Ease
	{
		Linear,
		OutQuad,
		OutBounce
	}

	public class Tween
	{
		internal float duration;
		internal float delay;
		internal float elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool alphaOnly;
		internal bool started;
		internal bool killed;
		internal UnityEngine.Object target;
		internal Action startup;
		internal Action<float> apply;

		internal Tween()
		{
		}

		public void Kill()
		{
			killed = true;
		}
	}

	public class Tweener : Tween
	{
		internal Tweener()
		{
		}
	}

	public static class DOTween
	{
		private const float Epsilon = 1e-4f;
		private static readonly List<Tween> tweens = new List<Tween>();

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0;
			return Add(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return Add(null, duration, () => start = getter(), t => setter(Vector3.Lerp(start, endValue, t)));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			Color start = Color.clear;
			Tweener tween = null;
			tween = Add(null, duration, () => start = getter(), t =>
			{
				Color c = Color.Lerp(start, endValue, t);
				if (tween.alphaOnly)
				{
					Color now = getter();
					now.a = c.a;
					c = now;
				}
				setter(c);
			});
			return tween;
		}

		internal static Tweener Add(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
		{
			Tweener tween = new Tweener();
			tween.target = target;
			tween.duration = duration;
			tween.startup = startup;
			tween.apply = apply;
			tweens.Add(tween);
			return tween;
		}

		// Engine.Frame moves every tween by the frame's time.
		internal static void Tick(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.killed)
				{
					continue;
				}
				if ((object)tween.target != null && tween.target == null)
				{
					tween.killed = true;
					continue;
				}
				try
				{
					Advance(tween, deltaTime);
				}
				catch (Exception e)
				{
					tween.killed = true;
					Engine.Report(e);
				}
			}
			tweens.RemoveAll(t => t.killed);
		}

		private static void Advance(Tween tween, float deltaTime)
		{
			tween.elapsed += deltaTime;
			if (tween.elapsed < tween.delay - Epsilon)
			{
				return;
			}
			if (!tween.started)
			{
				tween.started = true;
				tween.startup();
			}
			float loopsDone = tween.duration > 0 ? (tween.elapsed - tween.delay) / tween.duration : float.MaxValue;
			if (tween.loops >= 0 && loopsDone >= tween.loops - Epsilon)
			{
				bool backAtStart = tween.loopType == LoopType.Yoyo && tween.loops % 2 == 0;
				tween.apply(backAtStart ? 0 : 1);
				tween.killed = true;
				if (tween.onComplete != null)
				{
					tween.onComplete();
				}
				return;
			}
			int loop = (int)Math.Floor(loopsDone);
			float position = loopsDone - loop;
			tween.apply(tween.loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - position : position);
		}

		internal static void Clear()
		{
			tweens.Clear();
		}
	}

	public static class TweenSettingsExtensions
	{
		// loops: -1 for ever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			t.loopType = loopType;
			return t;
		}

		/// <summary>
		/// The ease is only stored: Advance never reads tween.ease. In DOTween the ease, OutQuad by
		/// default, shapes each step of the move.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		// For a Color tween: only the alpha changes.
		public static Tweener SetOptions(this Tweener t, bool alphaOnly)
		{
			t.alphaOnly = alphaOnly;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return On(target, DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration));
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return On(target, DOTween.To(() => target.localScale.x, x => target.localScale.x = x, endValue, duration));
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return On(target, DOTween.To(() => target.localScale.y, y => target.localScale.y = y, endValue, duration));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return On(target, DOTween.To(() => target.localPosition, v => target.localPosition = snapping ? new Vector3(Snap(v.x), Snap(v.y), Snap(v.z)) : v, endValue, duration));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return On(target, DOTween.To(() => target.localPosition.x, x => target.localPosition.x = snapping ? Snap(x) : x, endValue, duration));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return On(target, DOTween.To(() => target.localPosition.y, y => target.localPosition.y = snapping ? Snap(y) : y, endValue, duration));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return On(target, DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration));
		}

		private static Tweener On(Transform target, Tweener tween)
		{
			tween.target = target;
			return tween;
		}

		private static float Snap(float value)
		{
			return (float)Math.Round(value);
		}
	}
}
