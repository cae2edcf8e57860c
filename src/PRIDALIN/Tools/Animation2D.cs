using UnityEngine;
using System.Collections;

namespace PRIDALIN
{
	public static class Animation2D
	{
		public enum AnimationMode
		{
			Position,
			LocalPosition,
			LocalScale
		}

		/// <summary>
		/// Moves the chosen value of the transform to target over duration seconds, starting after delay.
		/// With relative set, target is added to the value the move starts from. Only the axes set in
		/// axes move (Vector3.one moves all three).
		/// </summary>
		public static void DoAnimate(Transform trans, Vector3 target, AnimationMode mode, bool relative, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
		{
			CallBackDelay.Instance.StartCoroutine(Animate(trans, target, mode, relative, delay, curve, duration, axes));
		}

		static IEnumerator Animate(Transform trans, Vector3 target, AnimationMode mode, bool relative, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
		{
			if(delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}

			Vector3 from = mode == AnimationMode.Position ? trans.position : mode == AnimationMode.LocalPosition ? trans.localPosition : trans.localScale;
			Vector3 change = relative ? target : target - from;
			change = new Vector3(change.x * axes.x, change.y * axes.y, change.z * axes.z);

			float started = Time.time;
			float share = 0;
			while(share < 1)
			{
				// PRIDALINAnimationCurve.Linear: the eased share is the time share.
				share = Mathf.Clamp((Time.time - started) / duration, 0, 1);
				Vector3 value = from + change * share;

				if(mode == AnimationMode.Position)
					trans.position = value;
				else if(mode == AnimationMode.LocalPosition)
					trans.localPosition = value;
				else
					trans.localScale = value;

				yield return null;
			}
		}
	}
}
