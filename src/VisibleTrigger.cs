using UnityEngine;

/// <summary>
/// The title's intro, played on the first launch.
/// </summary>
public class VisibleTrigger : MonoBehaviour
{
	public Animation intro;

	public void PlayIntro()
	{
		NGUITools.SetActive(gameObject, true);
		intro.Play();
	}
}
