/*
 * Runs the title scene: it sets the language and logo on start, and when the player starts it
 * either runs the first-launch path or loads the next scene. A first launch is detected only by
 * the absence of the saved isNewComer tag. In that case InitLocalData writes a starting value for
 * every saved key, including that tag, so later starts go straight to InvokeLoad. Scene loading
 * goes through InvokeLoad, whose isLoading flag lets the async load start once. OnTweened and
 * EnableBtn turn on the texture buttons and switch the background music.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	/// <summary>
	/// Scene name passed to Application.LoadLevelAsync by StartLoadInvoke.
	/// </summary>
	public string loadingScene;
	public bool isStarted;
	public GameObject startLabel;
	public TweenAlpha alpha1;
	public TweenAlpha alpha2;
	public UIButton nextTexture;
	public UIButton firstTexture;
	public UITexture logo;
	public Texture2D logo_jp;
	public Texture2D logo_en;
	public VisibleTrigger vis;
	public UILabel invokeLoadLabel;
	
	/// <summary>
	/// Set by the first InvokeLoad and not cleared in this class, so repeated taps start only one
	/// scene load.
	/// </summary>
	private bool isLoading;
	/// <summary>
	/// Copied from DataManager.filename when the class is initialized; every ES2 key here is this
	/// value plus "?tag=" and a tag name.
	/// </summary>
	private static string filename = DataManager.filename;
	
    private void Start(){
		
		
		//Japanese Localization
		if( Application.systemLanguage.ToString() == "Japanese" ){
			Localization.language = "Japanese";
			logo.mainTexture = logo_jp;
		}else{
			Localization.language = "English";
			logo.mainTexture = logo_en;	
		}
		Debug.Log("START");
	}
	
	public void OnTweened(){
		AudioController.PlayMusic("bakeBGM");
		nextTexture.enabled = true;
		NGUITools.SetActive(firstTexture.gameObject,true);
	}
	
	public void Load(){
		AudioController.Play("btn_Positive");
		InvokeLoad();		
	}
	
	public void InvokeLoad(){
		
		if(isLoading == false){
			isLoading = true;
			invokeLoadLabel.text = "Loading...";
			// The coroutine is started by its name as a string, so renaming StartLoadInvoke means
			// changing this string too.
			StartCoroutine("StartLoadInvoke");
		}
	}
	
	IEnumerator StartLoadInvoke(){
		AsyncOperation async = Application.LoadLevelAsync(loadingScene);
		yield return async;
	}
	
	public void EnableBtn(){
		NGUITools.SetActive(startLabel,true);
		AudioController.Play("kansei");	
		AudioController.PlayMusic("snsBGM");
		firstTexture.enabled = true;
	}
	
	public void StartLoad(){
		AudioController.Play("start");	
		firstTexture.enabled = false;
		NGUITools.SetActive(startLabel,false);
		// Only whether the isNewComer tag exists matters, not its value; InitLocalData saves it as
		// false, which is enough to send every later start to InvokeLoad.
		if(ES2.Exists(filename + "?tag=" + "isNewComer") == false){
			vis.PlayIntro();
			InitLocalData();
			NGUITools.SetActive(nextTexture.gameObject,true);
			alpha1.PlayForward();
			alpha2.PlayForward();
		}else{
			InvokeLoad();	
		}
	}
	
	/// <summary>
	/// Writes the starting value of each tag listed below under the shared filename; being static,
	/// it needs no Loading instance.
	/// </summary>
	public static void InitLocalData(){
		Debug.Log("InitLocalData");
		//キャラクターのロック
		bool[] charaLock;
		// All 48 character flags start false; the loop only restates the default of a new bool
		// array.
		charaLock = new bool[48];
		for(int i=0; i<charaLock.Length; i++){ charaLock[i] = false; }
		ES2.Save(charaLock, filename + "?tag=" + "charaUnlocked");
		
		//各機械のレベルの記録
		ES2.Save(1,filename + "?tag=" + "machinelevelOVEN");
		ES2.Save(1,filename + "?tag=" + "machinelevelONDO");
		ES2.Save(1,filename + "?tag=" + "machinelevelSHUTURYOKU");
		ES2.Save(1,filename + "?tag=" + "machinelevelSEKIGAISEN");
		
		//機械の派生品の購入済み記録
		ES2.Save(new bool[]{false,false,false,false,false,false,false,false,false,false,false,false},filename + "?tag=" + "subItemEnabledONDO");
		ES2.Save(new bool[]{false,false,false,false,false,false,false,false,false,false,false,false},filename + "?tag=" + "subItemEnabledSHUTURYOKU");
		ES2.Save(new bool[]{false,false,false,false,false,false,false,false,false,false,false,false},filename + "?tag=" + "subItemEnabledSEKIGAISEN");
		
		//機械の派生品のロック状態
		ES2.Save(new bool[]{true,false,false,false,true,false,false,false,true,false,false,false},filename + "?tag=" + "subItemLockedONDO");
		ES2.Save(new bool[]{true,false,false,false,true,false,false,false,true,false,false,false},filename + "?tag=" + "subItemLockedSHUTURYOKU");
		ES2.Save(new bool[]{true,false,false,false,true,false,false,false,true,false,false,false},filename + "?tag=" + "subItemLockedSEKIGAISEN");
		//mahou　の 状態を初期化
		ES2.Save(false, filename + "?tag=isUsedMahou");
		//data_isKaishued などを falseで初期化
		bool[] dataBool;
		// One zero-filled array of 20 is saved under three tags, so each of them starts as 20
		// false entries.
		dataBool = new bool[20];
		ES2.Save(dataBool,filename + "?tag=data_isKaishued");
		ES2.Save(dataBool,filename + "?tag=data_isRare");
		ES2.Save(dataBool,filename + "?tag=data_isActive");
		//data_breadNum　を 0で初期化
		int[] dataInt;
		dataInt = new int[20];
		ES2.Save(dataInt,filename + "?tag=data_breadNum");
		//data_breadNamesを空文字列で初期化
		string[] dataString;
		// Twenty empty strings, the same length as the other data_ arrays.
		dataString= new string[]{   "","","","","","","","","","",  
								    "","","","","","","","","","",  
								};
		
		ES2.Save(dataString,filename + "?tag=data_breadNames");
		//残りの焼き時間
		ES2.Save(0.0f,filename + "?tag=bakingTime");
		//最初の起動かどうかの記録
		ES2.Save(false,filename + "?tag=isNewComer");
		//コイン数
		ES2.Save(0,filename + "?tag=totalCoins");
		//ルビー数
		ES2.Save(0,filename + "?tag=totalRubies");
		//最後に遊んだ時間の記録
		ES2.Save("None",filename + "?tag=finalPlayTime");
		ES2.Save(false,filename + "?tag=isFirstBaked");
		ES2.Save(true,filename + "?tag=isShukakued");
		ES2.Save(0,filename + "?tag=TweetToday");
		//stateの記録
		ES2.Save(false,filename + "?tag=isBaking");
		//isShukaku
		ES2.Save(false,filename + "?tag=isShukakuEnabled");
		//lastTimeToBake
		ES2.Save(0.0f,filename + "?tag=lastTimeToBake");
		//moveAmount
		ES2.Save(0.0f,filename + "?tag=moveAmount");
		//最後に焼き上がった時間
		string nowTime = PSGameUtils.DateTimeToString(System.DateTime.Now);
		ES2.Save(nowTime,filename + "?tag=lastBakingEndTime");
		//最後に遊んだ時間
		ES2.Save(nowTime,filename + "?tag=lastLoginDay");
	}
}
