using UnityEngine;

/// <summary>
/// The ending, shown once every character is unlocked.
/// </summary>
public class EndingEffect : MonoBehaviour
{
	public UILabel message;
	public TweenAlpha fade;

	public void InvokeEnding()
	{
		AudioController.PlayMusic("ending");
		NGUITools.SetActive(gameObject, true);
		message.text = Localization.Get("Text_Ending");
		fade.ResetToBeginning();
		fade.PlayForward();
	}
}
