/*
 * When enabled is true, OnBuy plays the animation and sends this object's name to the panel.
 */
using UnityEngine;

public class AutoButton : MonoBehaviour {
	public ShuturyokuPanel panel;
	public bool enabled;
	public Animation anim;

	public void OnBuy(){
		if(enabled){
		anim.Play();
		panel.OnBuySubItem(this.gameObject.name);
		}
	}

}
