/*
 * Runs a baking countdown that survives app pauses and restarts by saving the remaining seconds
 * and a timestamp. Start resets the daily tweet count on a new day. If baking was saved, it
 * subtracts the real time elapsed since the timestamp and either ends as over-baked or resumes.
 * Otherwise it picks a mode from the saved harvest flags. Update counts down while isBaking,
 * updates the label and slider, and calls OnBaked when time passes zero. Pause and destroy
 * schedule a push with the remaining seconds and save the state, and resuming subtracts the time
 * spent away.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{
	/// <summary>
	/// Total duration, used as the denominator of the slider fraction.
	/// </summary>
	private float bakingTime = 40;
	private DateTime timeNow;
	
	public ParticleSystem smoke;
	public bool isBaking = false;
	 
	/// <summary>
	/// Remaining seconds of the current bake.
	/// </summary>
	private float time;
	public UISprite timeSlider;
	public GameObject sliderOBJ;
	public GameObject plateOBJ;
	
	public BakeAnime bakeAnim;
	
	public GameManager manager;
	
	private string niceTime = string.Empty;
	
	public UILabel timeLft;
	
	
	public float overTime = 120;
	
	public bool isJapanese;
	
	private int hour;
	private int minutes;
	private int sec;
	
	void Start ()
	{
		
		
		EtceteraAndroid.cancelAllNotifications ();
		
		
		string finalTimeStr = ES2.Load<string> (DataManager.filename + "?tag=finalPlayTime");
		

		if (Localization.language == "Japanese") {
			isJapanese = true;
		} else {
			isJapanese = false;
		}

		// A saved value of "None" skips the day check entirely.
		if (finalTimeStr != "None") {
		// On a new day, the play time is stamped and the daily tweet count is reset to 0.
		if (!PSGameUtils.IsSameDay(PSGameUtils.StringToDateTime(finalTimeStr),false)) {
	
		manager.data.SaveLocal (DateTime.Now, "?tag=finalPlayTime", true);
		manager.data.SaveLocal (0, "?tag=TweetToday", true);
			
			}		
		}
		
		
		
		
		if (ES2.Load<bool> (DataManager.filename + "?tag=isBaking")) {
			DateTime timeStart = PSGameUtils.StringToDateTime (ES2.Load<string> (DataManager.filename + "?tag=lastBakingEndTime"));

			var elapsed = PSGameUtils.GetKeikaSecondsSinceLast (timeStart);
			
			isBaking = true;
			float calculatedTimeToBake = ES2.Load<float> (DataManager.filename + "?tag=lastTimeToBake");
			bakingTime = ES2.Load<float> (DataManager.filename + "?tag=bakingTime");
			
			// For example, 300 s saved with 100 s elapsed leaves 200 s; 400 s elapsed gives -100,
			// which takes the over-baked branch.
			time = calculatedTimeToBake - elapsed;
			if (time < 0) {
				 
				manager.SetMode(true,false);
 				OverBaked ();
			} else {
				ShowSlider(false);
				manager.SetMode(true,false);
				
 			}
		} else if (ES2.Load<bool> (DataManager.filename + "?tag=isShukakuEnabled")) {
			
			if (!ES2.Load<bool> (DataManager.filename + "?tag=isShukakued")) {
				
				manager.SetMode (false, true);
			} else {
				manager.SetMode (false, false);
			}
			
		} else {
			
			manager.SetMode (false, false);
		}
		

	}

	private void OverBaked ()
	{
		smoke.Stop ();
		AudioController.Play ("timer_baked");
		bakeAnim.StartAnim (false);
		
		
		ShowSlider(true);
		
		isBaking = false;
		time = 0;

	}

	/// <summary>
	/// Saves the baking flags and the start timestamp, but leaves isBaking unset; InvokeTimer
	/// starts the countdown.
	/// </summary>
	public void StartTimer (float currentTime, float bakingTime)
	{
			 
		time = currentTime;
		
		NGUITools.SetActive (plateOBJ, false);
		manager.data.SaveLocal (true, "?tag=isBaking", true);
		manager.data.SaveLocal (bakingTime, "?tag=bakingTime", true);
		manager.data.SaveLocal (false, "?tag=isShukakuEnabled", true);
		manager.data.SaveLocal (false, "?tag=isShukakued", true);
 		manager.data.SaveLocal (DateTime.Now, "?tag=lastBakingEndTime", true);
 		this.bakingTime = bakingTime;

		AudioController.Play ("timer_baked");
		bakeAnim.StartAnim (true);
	}
	
	
	public void InvokeTimer(){
		smoke.Play ();
		AudioController.Play ("gas_on");
		isBaking = true;
		sliderOBJ.transform.localEulerAngles  = Vector3.zero;
		timeSlider.fillAmount=1;
		AudioController.PlayMusic(manager.bakeMusicName);
		ShowSlider(false);
	}
	
	public void ShowSlider(bool shouldHide){
		if(shouldHide){
			NGUITools.SetActive(sliderOBJ,false);		
		}else{
			NGUITools.SetActive(sliderOBJ,true);		
		}
	}
	
	private void SetTime (float num)
	{
		// Clamps the fraction, so a ratio of 1.2 still leaves a fill of 0.005 instead of a
		// negative one.
		if(num >0.995f){
			num = 0.995f;
		}
		timeSlider.fillAmount = 1 - num;
	}
	
	
	
	
	
	private void OnBaked ()
	{
		
		smoke.Stop ();
		isBaking = false;
		time = 0;
		bakeAnim.StartAnim (false);
		ShowSlider(true);
	}
	
	public void InvokeOnBaked(){
	
		AudioController.PlayMusic(manager.collectMusicName);
		
 		NGUITools.SetActive (plateOBJ, true);
		manager.BakingCompletes (false);
		
	}
	
	/// <summary>
	/// Sets fixed values: 120 s remaining out of 1200 gives a fill of 0.9.
	/// </summary>
	public void NormalTime(){
		time = 120;
		bakingTime = 1200;
	}

	void Update ()
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			manager.OnBackKey ();
		}
		
		if (isBaking) {
			time -= Time.deltaTime;
			
			// OnBaked sets time to 0, so the rest of this frame shows 0 min 0 sec and a full
			// slider.
			if (time < 0) {
				isBaking = false;
				OnBaked ();
			}
			
			
			// For 125.7 s, this gives minutes 2 and sec 5.
			minutes = Mathf.FloorToInt (time / 60);
			sec = Mathf.FloorToInt (time - minutes * 60);
			
			if(isJapanese){
				timeLft.text = "あと:" + minutes + "分" + sec + "秒";
				
			}else{
				timeLft.text = "Last:" + minutes + "min" + sec + " sec";
			}
			
			SetTime (time/bakingTime);
		}

	}
	
	private void OnDestroy ()
	{
		
		if (isBaking) {
			manager.SetPush (Mathf.FloorToInt (time));
		}
		SaveTime ();
	}	
	
	private void OnApplicationPause (bool isPause)
	{
		if (isPause) {
	

			
			// Pausing schedules a push with the floored remaining seconds, saves the state and
			// saves the bread.
			if (isBaking) {
				manager.SetPush (Mathf.FloorToInt (time));
				
			}
			
				if(isBaking){
					SaveTime ();
				}
				
				manager.bread.OnDestroySave();
		} else {
			if (isBaking) {

			 		
				
				EtceteraAndroid.cancelAllNotifications ();
				// SaveTime rewrote the timestamp on pause, so this measures only the time away;
				// pausing with 90 s left and returning after 30 s leaves 60.
				var elapsed = PSGameUtils.GetKeikaSecondsSinceLast (PSGameUtils.StringToDateTime (ES2.Load<string> (DataManager.filename + "?tag=lastBakingEndTime")));
			
 				time -= elapsed;
				if (time < 0) {

					OverBaked ();
				}
			}
		}
	}
	
	private void SaveTime ()
	{
				// The play time is stamped on every save, and the baking state is added only while
				// baking.
				manager.data.SaveLocal (DateTime.Now, "?tag=finalPlayTime", true);


		

		
		if (isBaking) {
			Debug.Log("Save Time while Baking" + time);

			
			manager.data.SaveLocal (time, "?tag=lastTimeToBake", false);

			manager.data.SaveLocal (DateTime.Now, "?tag=lastBakingEndTime", true);
		
	
		

		}
		
		
	}
	
}
