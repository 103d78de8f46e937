/*
 * Plays the reveal sequence for a bread item. It shows the panel, loads the bread texture
 * asynchronously, resets and replays the scale, position and fade tweens, and plays sounds. The
 * two-argument Show marks the double-up as already challenged and always uses the fail image set.
 * The four-argument Show pauses scaled time, keeps the dropped bread and picks the image set by
 * isRare. OnHanabiShowed replays StartRare until its counter passes 3, then sets isShowed;
 * isShowed gates SetStar and lets OnTapped close the panel. OnTapped restores time and grants
 * coins only when no double-up was challenged.
 */
using UnityEngine;
using System.Collections;

public class ShowRareManager : MonoBehaviour
{
	public TweenAlpha fader;
	public Collider faderCollider;
 	private int rareStarNum;
	private DropBread bread;
	
	/// <summary>
	/// When true, the double-coin prompt is skipped and OnTapped neither restores Time.timeScale
	/// nor grants coins.
	/// </summary>
	private bool isDoubleUpChallenged;
	
	public GameManager game;
 	private bool isShowed;
	public GameObject TweetBtn;
	public GameObject label_tapToClose;
	public Hanabi[] hanabi;
	
	public UILabel nameLabel;
	public TweenAlpha countAlpha;
	/// <summary>
	/// Counts OnHanabiShowed calls since the last Show.
	/// </summary>
	private int counter;
	public KaishuTrigger trigger;
	
	/// <summary>
	/// Passed to CoinEffectRare on close; every Show resets it to false.
	/// </summary>
	public bool isDoubled;
	
	
	public void Show (int num, string name)
	{
		counter = 0;
		nameLabel.enabled = false;
		nameLabel.text = name;
		isDoubleUpChallenged = true;
		isDoubled = false;
		NGUITools.SetActive (label_tapToClose, false);
		NGUITools.SetActive (TweetBtn, false);
		NGUITools.SetActive (gameObject, true);
		
		rareStarNum = num;
		
		// Resets the shake strength that ShakeCamera multiplies on each call.
		shakPower = 1.5f;
		
		rotate.Init();
		
		// D2 pads the number to two digits, so num 7 loads "Bread_Mosaic/bread_fail07".
		StartCoroutine(LoadAsyncTextureCoroutine(filePath + spriteName + string.Format("{0:D2}",num)));
		
		// Zero scale hides the bread until the tweens in ScaleBread grow it back.
		breadScale.gameObject.transform.localScale = Vector3.zero;
		breadPosition.gameObject.transform.localPosition = DefaultBreadPosition;
		rotaterScale.gameObject.transform.localScale = Vector3.zero;
		
		
		ScaleBread ();
 
		// Enabled while the panel is up; OnTapped disables it again.
		faderCollider.enabled = true;
				fader.PlayForward ();
		isShowed = false;
		
		AudioController.Play ("showRare");

	}
	
	private string filePath = "Bread_Mosaic/";
	private string spriteName_normal = "bread_normal";
	private string spriteName = "bread_fail";

	public IEnumerator LoadAsyncTextureCoroutine (string filePath)
	{
		// Yielding 0 resumes the coroutine each frame regardless of Time.timeScale, so loading
		// goes on even while the four-argument Show has paused time.
		ResourceRequest resReq =	Resources.LoadAsync<Texture2D> (filePath);
 
		while (!resReq.isDone) {
			Debug.Log("Loading progress:"+resReq.progress);
			yield return 0;
		}
	
		// The as cast leaves null if the asset is missing or is not a Texture2D.
		breadSprite.mainTexture= resReq.asset as Texture2D;
		
		game.rareSprite.mainTexture= breadSprite.mainTexture;
	}
	
	
	public void Show (int num,string name,DropBread bread, bool isRare)
	{
 		Debug.Log("Show ");
		// Only OnTapped sets the time scale back to 1, and only on the path where
		// isDoubleUpChallenged is false, which this overload sets.
		Time.timeScale = 0;
		counter = 0;
		nameLabel.enabled = false;
		
		nameLabel.text = name;
		
		NGUITools.SetActive (gameObject, true);
		
		if(!isRare){
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + spriteName_normal+ string.Format("{0:D2}",num)));
		}else{
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + spriteName + string.Format("{0:D2}",num)));
			

		}
		Debug.Log("Show normal");
		
		
		
		this.bread = bread;
		isDoubleUpChallenged = false;
		isDoubled = false;
		
		NGUITools.SetActive (label_tapToClose, false);
		NGUITools.SetActive (TweetBtn, false);
		
		rareStarNum = num;
		
		shakPower = 1.5f;
		
		rotate.Init();
		
		breadScale.gameObject.transform.localScale = Vector3.zero;
		breadPosition.gameObject.transform.localPosition = DefaultBreadPosition;
		rotaterScale.gameObject.transform.localScale = Vector3.zero;
		
		
		ScaleBread ();
 
		faderCollider.enabled = true;
				fader.PlayForward ();
		isShowed = false;
		
		AudioController.Play ("showRare");

	}
	
	private void OnShowedALl ()
	{
		
		isShowed = true;
		
		ShowTapToClose ();
 	}
	
	public void OnTapTweet ()
	{
		
		

		
	}
	
	
	private void ShowTapToClose ()
	{
		Debug.Log("ShowTapToClose");

		NGUITools.SetActive (TweetBtn, true);
		
		NGUITools.SetActive (label_tapToClose, true);
		// Only the four-argument Show leaves this false, so only that path offers the double-coin
		// prompt.
		if (!isDoubleUpChallenged) {
			game.menu.ShowYesNo (YesNoType.doubleCoin, string.Empty, string.Empty);
		}
	}
	
	
	
	public void StartRare ()
	{
		Debug.Log("STime"+Time.timeScale);
		countAlpha.ResetToBeginning ();
		countAlpha.PlayForward ();
		
	}
	
	/// <summary>
	/// Indexes three entries directly, so hanabi needs at least 3 elements.
	/// </summary>
	private void Hanabi (bool isStopped)
	{
		if (isStopped) {
			hanabi [0].StopHanabi ();
			hanabi [1].StopHanabi ();
			hanabi [2].StopHanabi ();
		} else {
			hanabi [0].StartHanabi ();
			hanabi [1].StartHanabi ();
			hanabi [2].StartHanabi ();
		}
	}
	
	
	public void OnHanabiShowed ()
	{
		
		Debug.Log("OnHanabiShowed()");
		
		// counter starts at 0, so calls 1 to 4 replay StartRare and call 5 (counter 4) finishes
		// the reveal.
		if(counter >3){
			
  		            OnShowedALl ();
		}else{
            StartRare();
		}
		
		counter++;
		
	}
	
	public void OnTapped ()
	{
		
		// Taps before the reveal finishes only log, so the panel cannot be closed mid-sequence.
		if(isShowed){
		Debug.Log("OnTapped");
		
		if (!isDoubleUpChallenged) {
			Debug.Log("OnTapped not double challenged");
			Time.timeScale = 1;
				// Grants coins for the bread kept by Show, doubled or not according to isDoubled.
				trigger.CoinEffectRare (bread, isDoubled,false);
		}
		
		game.HideGotRare ();
		Hanabi (true);
		game.RareToBook (true);
		faderCollider.enabled = false;
		NGUITools.SetActive (gameObject, false);
		}else{
			Debug.Log("game is taking screen shots");
		}
		
		
	}
	
	public Vector3 DefaultBreadPosition;
	public Vector3 DefaultLabelPosition;
	public UISprite[] starSprites;
	public TweenScale rotaterScale;
	
	public UITexture breadSprite;
	public KeepRotate rotate;
	
	public void TweenLabels ()
	{
		AudioController.Play ("showRare2");
		
		
		game.ShowGotRare ();
		
	}
	
	public void ScaledBreadReal ()
	{
		Debug.Log("ScaledBreadReal()");
		nameLabel.enabled = true;
		
	}
	public TweenScale breadScaleReal;
	public TweenScale breadScale;
	public TweenPosition breadPosition;
	
	private void ScaleBread ()
	{
		
		Debug.Log("ScaledBread");
		// Every tween is reset before playing, so each Show replays from the start even if the
		// previous run was cut short.
		breadScaleReal.ResetToBeginning ();
 		rotaterScale.ResetToBeginning ();

		breadScale.ResetToBeginning ();
		breadPosition.ResetToBeginning ();

		rotaterScale.PlayForward ();

		breadScale.PlayForward ();

		breadScaleReal.PlayForward ();
		breadPosition.PlayForward ();
		AudioController.Play ("shine");
		
		rotate.Rotate();
		
	}
	
	public void SetStar(){
		// Ignored once the reveal has finished, so late calls do not restart the stars or
		// fireworks.
		if(!isShowed){
		Debug.Log("SetStar()");
		StartRare ();
		Hanabi (false);
		}
	}
	
	public ShakeCam camera;
	
     /// <summary>
     /// The initializer of 3 is overwritten with 1.5 by each Show before any shake.
     /// </summary>
     [HideInInspector]public float shakPower=3;
	
	public void ShakeCamera(){
		// Starting from 1.5, the values run 2.25, 3.38, 5.06, 7.59, then 11.39, so the fifth shake
		// after Show switches to the "starShake" sound.
		shakPower *= 1.5f;
		if(shakPower < 11){
			AudioController.Play("starShake2");
		}else{
			AudioController.Play("starShake");	
		}
		
		camera.Shake();
	}
	
}
