/*
 * Holds four music names set in the Inspector, next to public methods for music, button and popup
 * sounds.
 */
using UnityEngine;

public class AudioClipManager : MonoBehaviour {
	public string bakeMusicName;
	public string shopMusicName;
	public string collectMusicName;
	public string snsMusicName;

	public void BGM_Play () {
	}
	
	public void BGM_Stop () {
	}
	public void Btn_Positive () {
	}
	
	public void Btn_Negative () {
	}
	
	public void OnPopup () {
	}
}
