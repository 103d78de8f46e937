/*
 * Starting sets the sprite to the prefix name and shows the object; stopping hides it.
 */
using UnityEngine;

public class Rainbow : MonoBehaviour {
	public UISprite uiSprite;
	public string prefix;

	public void StartRainbow(){
		Debug.Log ("StartHanabi()");
		uiSprite.spriteName = prefix;
		NGUITools.SetActive (this.gameObject, true);
	}
	public void StopRainbow(){
		NGUITools.SetActive (this.gameObject, false);
	}

}
