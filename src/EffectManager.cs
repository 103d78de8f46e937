using UnityEngine;

/// <summary>
/// A banner effect ("ALL DONE!", "NEW RARE!", "FAILLED"): PlayAnimation shows it with one of its
/// tweens, and it hides itself showTime seconds later in game time, so while the game is paused it
/// stays until ResetAnimation.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public UILabel label;
	public TweenScale[] tweens;
	public float showTime = 2f;

	public string Text
	{
		get { return label.text; }
		set { label.text = value; }
	}

	public void PlayAnimation(int num)
	{
		NGUITools.SetActive(gameObject, true);
		tweens[num].ResetToBeginning();
		tweens[num].PlayForward();
		Invoke("ResetAnimation", showTime);
	}

	public void ResetAnimation()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
