/*
 * Modal error popup for a failed login or a missing network. ShowPopUp activates it, fills both
 * texts and plays three tweens forward, and Hide plays them backward. OnPositioned and OnFaded
 * handle both directions and use isOpen to tell opening from closing. On open the button is shown;
 * on close the background is reset and the popup is deactivated.
 */
using UnityEngine;
public class PopUpLoad : MonoBehaviour {
	
	public UILabel messageLabel;
	public UILabel tittleLabel;
	public AnimatedButton animBtn;
	public TweenPosition bgTween;
	public GameObject bgOBJ;
	public TweenAlpha fadeAlpha;
	public TweenAlpha bgAlpha;
	
	/// <summary>
	/// True between ShowPopUp and Hide; it is set before the tweens start, so the callbacks see the
	/// right direction.
	/// </summary>
	private bool isOpen;
	
	private void SetMessage(bool isNetworkError){
		
		if( isNetworkError ){
			messageLabel.text = Localization.Get("Message_NoNetwork");
			tittleLabel.text = Localization.Get("Tittle_NoNetwork");
		}else{
			messageLabel.text = Localization.Get("Message_LoginFailled");
			tittleLabel.text = Localization.Get("Tittle_LoginFailled");
		}
	}
	
	//<param name= false : loginfailled , true : networkerror ></param>
	public void ShowPopUp(bool isNetworkError){		
		NGUITools.SetActive(this.gameObject,true);
		SetMessage(isNetworkError);
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		fadeAlpha.PlayForward();
		
		bgAlpha.PlayForward();
	}
	
	public void OnPositioned(){
		if(!isOpen){
			bgOBJ.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(bgOBJ,false);
			// Puts the background back at 0.2 alpha, ready for the next open.
			bgAlpha.alpha = 0.2f;
		}else{
			animBtn.Show();
		}			
	}
	
	public void OnFaded(){
		if(!isOpen){
			fadeAlpha.gameObject.GetComponent<UISprite>().alpha = 0f;
			NGUITools.SetActive(fadeAlpha.gameObject,false);
			NGUITools.SetActive(this.gameObject,false);
		}
	}
	
	public void Hide(){
		AudioController.Play("btn_Positive");
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		bgTween.PlayReverse();
		animBtn.Hide();
	}
}
