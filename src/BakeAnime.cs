/*
 * Plays the bread animation on the 3D camera, showing up to 20 kijis, then OnScaled returns to
 * camera2D and calls back into the TimeManager.
 */
using UnityEngine;


public class BakeAnime : MonoBehaviour {


	public TweenRotation tr;
	public TweenScale ts;
	bool isIN;

	public GameObject[] kijis;
	public TimeManager time;
	public GameObject camera;
	public GameObject camera2D;


	public void SetBreadNum(int num){
		// Caps the count: with num 25 it becomes 20, so indices 0–19 show.
		if (num > 20) {
			num = 20;
		}
		for (int i =0; i < kijis.Length; i++) {
			if( i < num){
				kijis[i].SetActive(true);
			}else{
				kijis[i].SetActive(false);
			}
		}

	}

	public void StartAnim(bool isIn){
		CameraOn (true);
		SetBreadNum (time.manager.kaishu.kaishuNum);
		isIN = isIn;

		AudioController.Play ("bread_in");
		AudioController.Play ("bread_in_open");

		if (isIn) {
			tr.PlayForward ();
			ts.PlayForward ();
		}else{
			tr.PlayReverse();
			ts.PlayReverse();
		}
	}
	/// <summary>
	/// Exactly one of camera and camera2D is active.
	/// </summary>
	void CameraOn(bool isOn){

		camera.SetActive (isOn);
		if (isOn) {
			isOn = false;
		} else {
			isOn = true;
		}
		camera2D.SetActive (isOn);

	}
	public void OnScaled(){
	
		// isIN, set by StartAnim, picks the TimeManager call.
		if (isIN) {
			time.InvokeTimer ();
			CameraOn (false);
		} else {
			time.InvokeOnBaked();
			CameraOn(false);
		}
	}

}
