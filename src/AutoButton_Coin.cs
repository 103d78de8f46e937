/*
 * Reads the object's name as an integer, and for coins the price label too, then passes them to
 * buyCoin; non-numeric text makes int.Parse throw.
 */
using UnityEngine;

public class AutoButton_Coin : MonoBehaviour {

	public BuyCoin buyCoin;
	public UILabel kakaku;

	public void OnTapBtn_Coin (){
		buyCoin.OnBuyCoin(int.Parse(this.gameObject.name) , int.Parse(kakaku.text));
	}
	public void OnTapBtn_Ruby (){
		buyCoin.OnBuyRuby(int.Parse(this.gameObject.name));
	}
}
