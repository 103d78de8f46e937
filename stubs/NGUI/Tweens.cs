// Replacement for NGUI's tweens: they animate over their duration (in unscaled time, NGUI's
// default) while enabled and active, and call their onFinished list at the end.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tweens run linearly between from and to, forward or reversed, then disable and run
	/// onFinished; unlike NGUI, they have no delay, curve, loop or ping-pong.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Forward = 1,
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float factor;
	private float sign = 1f;

	public AnimationOrTween.Direction direction
	{
		get { return sign < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		sign = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = sign < 0f ? 1f : 0f;
		OnUpdate(factor);
	}

	private void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += duration > 0f ? sign * delta / duration : sign;
		if (factor >= 1f || factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			OnUpdate(factor);
			// Disabled before the callbacks, so that a callback may play the tween again.
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(factor);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	private float value = 1f;

	public float alpha
	{
		get { return value; }
		set
		{
			this.value = value;
			// Only a UIWidget takes the alpha here; NGUI's TweenAlpha also fades a UIPanel.
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, factor);
	}
}
