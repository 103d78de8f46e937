/*
 * Shows, hides and enables a button object; ShowLater calls Show by name after two seconds, and
 * Show plays a sound, activates the object, then animates it.
 */
using UnityEngine;

public class AnimatedButton : MonoBehaviour {
	UIButton btn;

	public void ShowLater () {
		Invoke("Show", 2);
	}
	public void Show(){
		AudioController.Play("btn_Positive");
		NGUITools.SetActive(this.gameObject, true);
		this.animation.Play();
	}
	public void Hide(){
		NGUITools.SetActive(this.gameObject, false);
	}
	public void SetEnabled(bool isEnable){
		// The UIButton is looked up again on every call, so btn holds only the latest lookup.
		btn = this.gameObject.GetComponent<UIButton>();
		if(isEnable){
			btn.SetState(UIButtonColor.State.Normal , true);
			btn.enabled = isEnable;
		}else{
			btn.SetState(UIButtonColor.State.Disabled , true);
			btn.enabled = isEnable;
		}
	}
}
