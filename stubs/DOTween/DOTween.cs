// Stand-in for the DOTween plug-in (DG.Tweening), written from the scripts' calls: tweens of a
// transform's position that advance on the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutSine }

	public enum PathType { Linear }

	public enum PathMode { Full3D }

	public enum LoopType { Yoyo }

	/// <summary>
	/// Moves its target along points (the start first) over a duration, or at a speed once
	/// SetSpeedBased is set; a shake instead moves it by a random offset that fades, then puts it back.
	/// </summary>
	public class Tweener
	{
		internal Transform target;
		internal Vector3[] points;
		internal float duration, elapsed, shake;
		internal bool speedBased, yoyo, backward, fadeOut;
		internal int loops = 1;
		internal Ease ease;
		internal TweenCallback onComplete;

		float Length()
		{
			float length = 0;
			for (int i = 1; i < points.Length; i++) {
				Vector3 d = points[i] - points[i - 1];
				length += (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			}
			return length;
		}

		/// <summary>
		/// Advances by the frame's time; false once the tween is over.
		/// </summary>
		internal bool Update(float dt)
		{
			if (target == null)
				return false;
			float total = speedBased ? Length() / duration : duration;
			elapsed += dt;
			float t = total <= 0 ? 1 : Math.Min(elapsed / total, 1);
			if (shake > 0) {
				float fade = fadeOut ? 1 - t : 1;
				target.position = points[0] + new Vector3(UnityEngine.Random.Range(-1f, 1f) * points[1].x, UnityEngine.Random.Range(-1f, 1f) * points[1].y, UnityEngine.Random.Range(-1f, 1f) * points[1].z) * (shake * fade);
				if (t >= 1)
					target.position = points[0];
			} else {
				if (ease == Ease.OutSine)
					t = (float)Math.Sin(t * Math.PI / 2);
				target.position = At(backward ? 1 - t : t);
			}
			if (elapsed < total)
				return true;
			if (loops < 0 || --loops > 0) {
				elapsed = 0;
				backward = yoyo && !backward;
				return true;
			}
			if (onComplete != null)
				onComplete();
			return false;
		}

		Vector3 At(float t)
		{
			float left = t * Length();
			for (int i = 1; i < points.Length; i++) {
				Vector3 d = points[i] - points[i - 1];
				float step = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
				if (left <= step || i == points.Length - 1)
					return step <= 0 ? points[i] : points[i - 1] + d * Math.Min(left / step, 1);
				left -= step;
			}
			return points[0];
		}
	}

	/// <summary>
	/// Runs the tweens, one engine frame at a time.
	/// </summary>
	public class DOTween : MonoBehaviour
	{
		static DOTween runner;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Play(Tweener tween)
		{
			if (runner == null)
				runner = new GameObject("[DOTween]").AddComponent<DOTween>();
			runner.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tweener tween in tweens.ToList())
				if (!tween.Update(Time.deltaTime))
					tweens.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
		{
			Vector3 end = target.position;
			end.z = endValue;
			return DOTween.Play(new Tweener { target = target, points = new[] { target.position, end }, duration = duration });
		}

		/// <summary>
		/// pathType, pathMode and resolution are ignored in this stub, so the target always moves
		/// in straight lines through the points, whereas DOTween uses them to shape the path.
		/// </summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			return DOTween.Play(new Tweener { target = target, points = new[] { target.position }.Concat(path).ToArray(), duration = duration });
		}

		/// <summary>
		/// vibrato and randomness are ignored in this stub, which picks a new random offset each
		/// frame; DOTween uses them to set the shake's frequency and spread.
		/// </summary>
		public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
		{
			return DOTween.Play(new Tweener { target = target.transform, points = new[] { target.transform.position, strength }, duration = duration, shake = 1, fadeOut = fadeOut });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Tweener SetSpeedBased(this Tweener t, bool isSpeedBased)
		{
			t.speedBased = isSpeedBased;
			return t;
		}

		/// <summary>
		/// The flag is ignored here, so a finished tween is always dropped, whereas DOTween keeps
		/// it when autoKillOnCompletion is false.
		/// </summary>
		public static Tweener SetAutoKill(this Tweener t, bool autoKillOnCompletion)
		{
			return t;
		}

		public static Tweener SetEase(this Tweener t, Ease ease)
		{
			t.ease = ease;
			return t;
		}

		public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
		{
			t.loops = loops;
			t.yoyo = loopType == LoopType.Yoyo;
			return t;
		}

		public static Tweener OnComplete(this Tweener t, TweenCallback action)
		{
			t.onComplete = action;
			return t;
		}
	}
}
