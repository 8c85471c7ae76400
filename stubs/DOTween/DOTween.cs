// Stand-in for DOTween (DG.Tweening): written for this project from its callers, not the
// library's code. Tweens run in frames through a MonoBehaviour of its own, with ease, delay, loops,
// From(), OnStart and OnComplete; shake and punch move around the start and end on it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, OutCubic, OutBack, OutBounce }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { FastBeyond360 }
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool started, isFrom;
		internal Action begin, reverse;
		internal Action<float> apply;
		TweenCallback onStart, onComplete;

		public Tween From() { isFrom = true; reverse(); return this; }
		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
		public Tween SetDelay(float delay) { this.delay = delay; return this; }
		public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
		public Tween OnStart(TweenCallback action) { onStart = action; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

		// Moves the tween on by dt; false once it has ended.
		internal bool Step(float dt)
		{
			elapsed += dt;
			if (elapsed < delay) return true;
			Begin();
			float t = elapsed - delay;
			if (duration <= 0f || (loops >= 0 && t >= duration * loops - 0.00001f)) { Finish(); return false; }
			int loop = (int)(t / duration);
			float k = t / duration - loop;
			apply(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - k : k));
			return true;
		}

		internal void Finish()
		{
			Begin();
			apply(Eased(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f));
			Run(onComplete);
		}

		void Begin()
		{
			if (started) return;
			started = true;
			if (!isFrom) begin();
			Run(onStart);
		}

		static void Run(TweenCallback callback)
		{
			try { callback?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		float Eased(float k)
		{
			float u = 1f - k;
			switch (ease)
			{
				case Ease.Linear: return k;
				case Ease.OutCubic: return 1f - u * u * u;
				case Ease.OutBack: return 1f + 2.70158f * (k - 1f) * (k - 1f) * (k - 1f) + 1.70158f * (k - 1f) * (k - 1f);
				case Ease.OutBounce:
					if (k < 1f / 2.75f) return 7.5625f * k * k;
					if (k < 2f / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
					if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
					k -= 2.625f / 2.75f;
					return 7.5625f * k * k + 0.984375f;
				default: return 1f - u * u;
			}
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Step(Time.deltaTime); }
	}

	public static class DOTween
	{
		static List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		// The tweens of this scene; a new scene (its runner gone) starts with none.
		static List<Tween> Tweens
		{
			get
			{
				// Unlike DOTween, whose runner survives scene loads, this runner is an ordinary
				// object, and when it is gone every earlier tween is dropped.
				if (!runner)
				{
					tweens.Clear();
					runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				}
				return tweens;
			}
		}

		// A tween whose target is destroyed, or whose setter throws, is dropped.
		internal static void Step(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!tweens.Contains(t)) continue;
				bool alive = !(t.target is UnityEngine.Object o && !o);
				try { alive = alive && t.Step(dt); }
				catch (Exception) { alive = false; }
				if (!alive) tweens.Remove(t);
			}
		}

		// Every tween jumps to its end and its OnComplete runs.
		public static int CompleteAll()
		{
			Tween[] all = Tweens.ToArray();
			tweens.Clear();
			foreach (Tween t in all)
			{
				if (t.target is UnityEngine.Object o && !o) continue;
				try { t.Finish(); }
				catch (Exception) { }
			}
			return all.Length;
		}

		internal static Tween Add(Tween t)
		{
			Tweens.Add(t);
			return t;
		}

		internal static Tween To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			T start = default(T), end = endValue;
			var t = new Tween { target = target, duration = duration };
			t.begin = () => start = getter();
			t.reverse = () => { start = endValue; end = getter(); setter(start); };
			t.apply = k => setter(lerp(start, end, k));
			return Add(t);
		}

		// A tween that sets at(start, k) from the value it starts with.
		internal static Tween By<T>(object target, DOGetter<T> getter, DOSetter<T> setter, float duration, Func<T, float, T> at)
		{
			T start = default(T);
			var t = new Tween { target = target, duration = duration };
			t.begin = () => start = getter();
			t.apply = k => setter(at(start, k));
			return Add(t);
		}

		public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return To(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);
		}

		public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			Color c = getter();
			return To(null, getter, setter, new Color(c.r, c.g, c.b, endValue), duration, ShortcutExtensions.Lerp);
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }

		internal static Color Lerp(Color a, Color b, float k)
		{
			return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
		}

		public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			// snapping is ignored in this stub; DOTween rounds the values to whole numbers when it
			// is true.
			return DOTween.To(t, () => t.position, v => t.position = v, endValue, duration, Lerp);
		}

		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration, (a, b, k) => a + (b - a) * k);
		}

		public static Tween DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration, (a, b, k) => a + (b - a) * k);
		}

		public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
		{
			// mode is ignored: euler angles are blended component by component, where
			// FastBeyond360 in DOTween turns the full way, past 360.
			return DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, Lerp);
		}

		public static Tween DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration)
		{
			// Unlike DOTween's blendable tween, this one sets absolute angles from its start
			// value, so it does not add to other rotations of the same transform.
			return DOTween.By(t, () => t.eulerAngles, v => t.eulerAngles = v, duration, (s, k) => s + byValue * k);
		}

		public static Tween DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			return t.DOShakePosition(duration, new Vector3(strength, strength, 0f), vibrato, randomness, snapping);
		}

		public static Tween DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			// randomness is ignored: the shake follows a fixed sine and cosine with vibrato turns,
			// fading back to the start, where DOTween shakes in random directions.
			return DOTween.By(t, () => t.position, v => t.position = v, duration, (s, k) =>
			{
				float a = 2f * Mathf.PI * vibrato * k;
				return s + new Vector3(strength.x * (float)Math.Sin(a), strength.y * (float)Math.Cos(a), 0f) * (1f - k);
			}).SetEase(Ease.Linear);
		}

		static Vector3 Punch(Vector3 punch, int vibrato, float k)
		{
			return punch * ((1f - k) * (float)Math.Sin(Mathf.PI * (vibrato + 1) * k));
		}

		public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			// elasticity is ignored here, unlike DOTween.
			return DOTween.By(t, () => t.localScale, v => t.localScale = v, duration, (s, k) => s + Punch(punch, vibrato, k)).SetEase(Ease.Linear);
		}

		public static Tween DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return DOTween.By(t, () => t.localEulerAngles, v => t.localEulerAngles = v, duration, (s, k) => s + Punch(punch, vibrato, k)).SetEase(Ease.Linear);
		}

		public static Tween DOColor(this Material m, Color endValue, string property, float duration)
		{
			return DOTween.To(m, () => m.GetColor(property), c => m.SetColor(property, c), endValue, duration, Lerp);
		}

		public static Tween DOColor(this Text text, Color endValue, float duration)
		{
			return DOTween.To(text, () => text.color, c => text.color = c, endValue, duration, Lerp);
		}

		public static Tween DOFade(this Text text, float endValue, float duration)
		{
			return DOTween.To(text, () => text.color.a, a => text.color = new Color(text.color.r, text.color.g, text.color.b, a), endValue, duration, (a, b, k) => a + (b - a) * k);
		}
	}
}
