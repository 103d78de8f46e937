/*
 * Slides a message in over 0.5 s and runs the counter tween, then slides the message out over 2 s
 * and deactivates the object.
 */
using UnityEngine;

public class TweetPost : MonoBehaviour

{
	public TweenPosition tp;
	public TweenAlpha counter;
	public UILabel label;
	 public void OnPositioned ()
	{
		// The tween's direction tells which end was reached: forward means shown, and reverse
		// means done hiding.
		if (tp.direction == AnimationOrTween.Direction.Forward) {
			
			counter.ResetToBeginning ();
			counter.Play ();
		} else {
			NGUITools.SetActive (gameObject, false);
		}
	}

	private void Hide ()
	{
		tp.duration = 2;
		tp.PlayReverse ();
	}

	public void OnCounted ()
	{
		
		Debug.Log("OnCounted");
		
		Hide ();
	}

	public void Show (string mes)
	{
		tp.duration = 0.5f;
		label.text = mes;
		NGUITools.SetActive (gameObject, true);
		tp.Play ();
		
	}
}
