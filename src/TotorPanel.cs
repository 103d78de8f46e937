/*
 * Shows a tutorial in steps. Show resets to step 0 and plays the opening tweens, and Hide advances
 * one step until step 3, then plays the same tweens in reverse. OnPositioned and OnFaded check
 * isOpen, so the same callbacks either reveal the current step's button or finish closing. locKeys
 * and btns need at least four entries.
 */
using UnityEngine;

public class TotorPanel : MonoBehaviour
{
	public UILabel message;
	public string [] locKeys;
	public GameObject [] btns;
	public AnimatedButton animBtn;
	
	public TweenPosition bgTween;
	public GameObject bgOBJ;
	
	public TweenAlpha fadeAlpha;
	public TweenAlpha bgAlpha;
	
	public GameManager manager;
	
	private int step;
	public void Show ()
	{
		// Hides the button left over from the previous run before step resets.
		NGUITools.SetActive (btns[step], false);
		step = 0;
		SetText(step);
		AudioController.Play ("popup_show");
		NGUITools.SetActive (gameObject, true);
		isOpen = true;
		NGUITools.SetActive (bgOBJ, true);
		bgTween.PlayForward ();
		
		NGUITools.SetActive (fadeAlpha.gameObject, true);
		
		fadeAlpha.PlayForward ();
		bgAlpha.PlayForward ();
	}

	 
	
	public void SetText (int step){
		message.text = Localization.Get (locKeys[step]);
		
	}

	public void ShowNext ()
	{
		NGUITools.SetActive (btns[step], false);
		step++;
		SetText (step);
		
		NGUITools.SetActive (btns[step], true);
		
		AudioController.Play ("popup_show");
		
	}
	
	bool isOpen;
	
	public void OnPositioned ()
	{
		if (isOpen) {
			NGUITools.SetActive (btns[step], true);
 			animBtn.Show ();
		} else { 
			// Restores the background's position and alpha so the next Show starts from the same
			// state.
			bgOBJ.transform.localPosition = Vector3.zero; 
			NGUITools.SetActive (bgOBJ, false);
 			
			bgAlpha.alpha = 0.2f;
			NGUITools.SetActive (gameObject, false);
		}
	}
	
	public void OnFaded ()
	{
		if (!isOpen) {
			fadeAlpha.gameObject.GetComponent<UISprite> ().alpha = 0;
			NGUITools.SetActive (fadeAlpha.gameObject, false);
			NGUITools.SetActive (gameObject, false);
		}
		
		
	}

	public void Hide ()
	{
		
		// Steps 0 to 2 advance, and only step 3 closes, so four messages are shown.
		if(step >=3){
			AudioController.Play ("btn_cancel");
			isOpen = false;
			
			bgAlpha.PlayReverse ();
			fadeAlpha.PlayReverse ();
			
			bgTween.PlayReverse ();
			animBtn.Hide ();
		}else{
			ShowNext();
		}
		
	}

}
