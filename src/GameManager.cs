/*
 * Runs the main baking loop from one MonoBehaviour. On Start it initialises or loads saved state
 * through ES2 keys built from DataManager.filename plus a tag, picks Japanese or English text,
 * initialises the billing, social and ad plugins, and loads the upgrade textures. A bake flows
 * from StartBakeBtn or BuyingRequest through OnLoadedDataSucsessed, OnStartBake and InvokeBake to
 * StartBake, which hands the duration to timeManager. Collecting then runs through SetShukakuMode
 * and OnMoveBreadContainer, which drops bread in stages as the container is dragged. Coin and ruby
 * totals live in fields and are animated into labels by named iTween tweens. Invoke, iTween
 * callbacks and coroutines find methods by name, so renaming those methods breaks the flows.
 */
using System;
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public TotorPanel tutor;
	public Prime31.TwitterEventListener twListener;
	public UILabel[] ruby_pricesLabels;
	/// <summary>
	/// Gates CameraFade; while false, CameraFade does nothing, and OnCameraFaded also does nothing
	/// because isFade stays false.
	/// </summary>
	public bool isFadeEnabled;
	/// <summary>
	/// Held in memory: AddCoin and MinusCoin change it without saving, and UpdateGameData
	/// overwrites it with the saved value.
	/// </summary>
	public int totalCoins;
	public int totalRubies;
	public bool isAlwaysInitDataOnStart;
	public string tokushoPage = "http://publisher.example/rules/#!bizrules";

	private bool isCoin;

	/// <summary>
	/// Set by BuyingRequest and cleared at the top of OnLoadedDataSucsessed.
	/// </summary>
	public bool isBuyingState;
	public BuyCoin buyCoinManager;
	public GameObject firstBakeBtn;

	private bool isDoubleUp;
	/// <summary>
	/// Remembered by BuyingRequest so that OnLoadedDataSucsessed knows which flow to continue.
	/// </summary>
	private BuyingRequestId requestId;

	public string bakeMusicName;
	public string shopMusicName;
	public string collectMusicName;
	public string snsMusicName;

	public KaishuTrigger kaishu;
	public DataManager data;

	/// <summary>
	/// Number of tweets counted for the current day. Start either loads it or resets it to zero,
	/// and InvokeBake offers the tweet prompt only while it is 3 or lower.
	/// </summary>
	public int tweetNum;

	public EffectManager gotRare;

	public EffectManager missed;

	public EndingEffect ending;

	public string IAB_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	public string[] itemIds =
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	};

	public string ItunesAppId = string.Empty;

	private bool isUnibillReady;

	/// <summary>
	/// LoadAsyncTextureCoroutine fills each upgrade texture array at slots 0 and 1, so each array
	/// needs at least two elements. Slot 0 is the texture the machine sprites display.
	/// </summary>
	public Texture2D[] trayTextures;
	public Texture2D[] tempraTextures;
	public Texture2D[] wattTextures;
	public Texture2D[] infraredTextures;

	public UITexture traySprite;
	public UITexture traySprite2;
	/// <summary>
	/// Receives textures from trayTextures, tempraTextures, wattTextures and infraredTextures at
	/// indexes 0 to 3 in that order, so it needs at least four elements.
	/// </summary>
	public UITexture[] machineSprite;
	public HUDText hudTex;

	public CollectionMenu collectionMenu;

	public string menuBtnYesName;

	public string[] breadNames_normal;

	public Color coinCountingColor;
	public Color coinDefaultColor;

	public HUDText hudTexRuby;
	public UILabel rubyLabel;

	public SDKTest test;
	public UILabel coinLabel;

	public TweenAlpha fadeTween;
	public Collider fadeCollider;
	private bool isFade;
	public EffectManager doneEffect;

	public Texture2D rare;
	public Texture2D rare_en;

	public Material rareMat;

	public ParticleSystem mahouParticle;

	public bool isDoubleCoinOnRare;

	public TweetPanel tweet;

	/// <summary>
	/// Resources path that Start loads into textureFile, the image that TakePic posts when
	/// isTextureFromFile is true.
	/// </summary>
	public string textureFileName = "Example Image";
	/// <summary>
	/// UpdateMachineSprite overwrites this with a folder prefix before each group of loads.
	/// </summary>
	private string filePath = "Bread_Mosaic/";

	public TimeManager timeManager;

	public bool isShukakuMode;
	public float moveAmount;
	public MyDragDropItem dragDrop;

	public UIPopupList debugPop;

	public ShowRareManager popup;
	public BreadManager bread;

	public PopUpMenu menu;
	public DoubleUp doubleUp;

	/// <summary>
	/// Cleared by StartBakeBtn and set only by a debug popup entry.
	/// </summary>
	public bool is100Rare;
	public TweenPosition tpRare;
	public TweenScale tsRare;
	public TweenScale tsBtn;
	public GameObject rareBread;
	public UITexture rareSprite;
	public ShakeCam camera;
	public ParticleSystem inBook;

	public bool isSpeedUp;
	public bool isTaking;
	/// <summary>
	/// TakePic sets these and ScreenshotEncode reads them after it yields, so they hold the values
	/// for the capture in progress.
	/// </summary>
	private bool isTextureFromFile;
	public Texture2D textureFile;
	private string message = string.Empty;
	private bool isShowingCollection;
	public GameObject collection_Panel;
	public UIButton plusCoinBtn;
	public UIButton plusRubyBtn;
	public BuyCoin coinMenu;

	public ShuturyokuPanel shuturyoku;

	private bool[] charaUnlockedFlags;

	/// <summary>
	/// Machine upgrade levels, overwritten from save data by UpdateGameData. Each level selects the
	/// textures that UpdateMachineSprite loads.
	/// </summary>
	public int levelOven = 1;
	public int levelShuturyoku = 1;
	public int levelOndo = 1;
	public int levelSekigaisen = 1;

	public UISprite collectionSprite;
	public UILabel collectionpercentLabel;

	/// <summary>
	/// Default table of 48 rare rewards. Start replaces it with the integers parsed from the
	/// localized bonus_rare string.
	/// </summary>
	public int[] coinReward = { 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100, 200,
		                              200, 100, 100, 100, 200, 200, 100, 100, 100, 200, 200, 100, 100, 100 };

	public int[] coinReward_Normal = { 90, 100, 110 };


	public string DEFAULT_BREAD = "bread_kiji";

	public string KEY_CHARA_DESC_HEADER = "Desc";
	public string KEY_CHARA_NAME_HEADER = "Name";
	/// <summary>
	/// Start fills these from localized keys built as header plus index. With the default headers,
	/// index 0 reads Name0 and Desc0.
	/// </summary>
	public string[] breadNames = new string[48];
	public string[] charaDescs = new string[48];

	/// <summary>
	/// Handles the result of a buying request.
	/// </summary>
	/// <param name="isReady">If set to <c>true</c> is ready.</param>
	public void OnLoadedDataSucsessed(bool isReady)
	{
		// BuyingRequest calls this straight away, so isBuyingState is already false again by the
		// time BuyingRequest returns.
		isBuyingState = false;

		switch (requestId)
		{
			// For magic, a false result clears the saved isUsedMahou flag and starts a
			// normal-length bake. A true result asks the player through the Yes/No menu.
			case BuyingRequestId.mahou:
				if (!isReady)
				{
					data.SaveLocal(false, "?tag=isUsedMahou");

					StartBake(false);
				}
				else
				{
					menu.ShowYesNo(YesNoType.mahou, string.Empty);
				}

				break;
			case BuyingRequestId.coin:
				buyCoinManager.OnBuyingReady(isReady);
				break;

			case BuyingRequestId.ruby:
				buyCoinManager.OnBuyingReady(isReady);
				break;
			case BuyingRequestId.doubleUp:
				break;

			case BuyingRequestId.item:
				shuturyoku.OnBuyingReady(isReady);
				break;
		}

	}

	public float coinCountTime = 0.2f;

	public void StartBakeBtn()
	{
		AudioController.Play("btn_bake");

		bread.ShowBakeBtn(false);

		is100Rare = false;

		// The first-bake button is active only before the first bake. That path skips the magic
		// request and runs a 10-second timer instead of the bakingTime-based duration.
		if (firstBakeBtn.activeSelf)
		{
			NGUITools.SetActive(firstBakeBtn, false);
			data.SaveLocal(false, "?tag=isShukakued");
			timeManager.StartTimer(10f, 10f);
		}
		else
		{
			// Later bakes go through the magic request, which BuyingRequest resolves at once.
			BuyingRequest(BuyingRequestId.mahou);
		}
	}

	public void BuyingRequest(BuyingRequestId request)
	{
		// Stores the request and resolves it immediately with isReady true, so every request
		// continues on its ready branch; for mahou that branch is the Yes/No prompt.
		this.requestId = request;

		isBuyingState = true;

		OnLoadedDataSucsessed(true);
	}

	/// <summary>
	/// Bake length in minutes, which StartBake converts to seconds.
	/// </summary>
	public float bakingTime = 20f;

	private void Start()
	{
		// Existing save data is kept on devices but reset in the editor. When no isNewComer key
		// exists, the data is initialised as a first launch.
		if (ES2.Exists(DataManager.filename + "?tag=isNewComer"))
		{
			if (Application.isEditor)
			{
				//Edit mode
				data.InitLocalData();
			}
				
		}
		else
		{
			//初回起動
			data.InitLocalData();
		}

		// Hands bread its saved first-bake flag and kaishu the saved unlocked-character array.
		bread.isFirstBaked = ES2.Load<bool>(DataManager.filename + "?tag=isFirstBaked");
		kaishu.gettedBread = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");

		// Captures the drag start position from the scene. The collider starts out disabled.
		dragDrop.defaultPos = dragDrop.gameObject.transform.position;
		dragDrop.collider.enabled = false;

		// Any system language other than Japanese falls back to English, and the later text and
		// texture choices follow Localization.language.
		if (Application.systemLanguage.ToString() == "Japanese")
		{
			Localization.language = "Japanese";
		}
		else
		{
			Localization.language = "English";
		}

		// The tweet count is per calendar day. A new day resets both the in-memory count and the
		// saved one, and stamps the day.
		if (!PSGameUtils.IsSameDay(PSGameUtils.StringToDateTime(ES2.Load<string>(DataManager.filename + "?tag=lastLoginDay")), false))
		{
			tweetNum = 0;
			data.SaveLocal(0, "?tag=TweetToday");
			data.SaveLocal(DateTime.Now, "?tag=lastLoginDay");
		}
		else
		{
			tweetNum = ES2.Load<int>(DataManager.filename + "?tag=TweetToday");
		}

		if (Localization.language == "Japanese")
		{
			doneEffect.Text = "やき上がり!";
			missed.Text = "ざんねん";
			rareMat.mainTexture = rare;
			gotRare.Text = "レアGET!";
		}
		else
		{
			doneEffect.Text = "ALL DONE!";
			rareMat.mainTexture = rare_en;
			gotRare.Text = "NEW RARE!";
			missed.Text = "FAILLED";
		}

		// In the editor the saved coin total is forced to 100000 before UpdateGameData reads it,
		// so editor sessions start with that balance.
		if (Application.isEditor)
		{
			ES2.Save(100000, DataManager.filename + "?tag=totalCoins");
		}

		// Resources.Load returns null when nothing exists at textureFileName; in that case
		// ScreenshotEncode posts the message as text only.
		textureFile = Resources.Load(textureFileName) as Texture2D;		
		UpdateGameData();

		SetCollectionBtn();

		// The plugins are initialised after the UI language is set, because askForReview receives
		// localized prompt strings.
		GoogleIAB.init(IAB_KEY);

		Prime31.TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin");



		Prime31.Tapjoy.init("YOUR_TAPJOY_SDK_KEY");
		Prime31.Tapjoy.setDebugEnabled(true);

		EtceteraAndroid.askForReview(4,48,24,Localization.Get("TittleReview"),Localization.Get("TextReview"));

		// Names and descriptions are built into local 48-slot arrays and then assigned, replacing
		// the arrays set in the Inspector.
		string[] _breadNames = { string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty};

		string[] _charaDescs = { string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,
			                         string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty,    string.Empty};

		for (int i = 0; i < 48; i++)
		{
			_charaDescs[i] = Localization.Get(KEY_CHARA_DESC_HEADER + i);
			_breadNames[i] = Localization.Get(KEY_CHARA_NAME_HEADER + i);
		}

		charaDescs = _charaDescs;
		breadNames = _breadNames;


		coinReward = PSGameUtils.StringToIntArray(Localization.Get("bonus_rare"));


	

		Debug.Log("(((((((((Keisuu==" + data.GetShutugenKeisuu());



		// The first-bake button is hidden when the player has baked before, a bake is running, or
		// collecting is pending. Otherwise it keeps its scene state, so it shows only on a fresh
		// save.
		if (ES2.Load<bool>(DataManager.filename + "?tag=isFirstBaked"))
		{
			NGUITools.SetActive(firstBakeBtn, false);
		}
		else if (ES2.Load<bool>(DataManager.filename + "?tag=isBaking"))
		{
			NGUITools.SetActive(firstBakeBtn, false);
		}
		else if (ES2.Load<bool>(DataManager.filename + "?tag=isShukakuEnabled"))
		{
			NGUITools.SetActive(firstBakeBtn, false);
		}
	}

	public void Kaishued()
	{
		// The first call after a fresh save only records isFirstBaked and opens the machine
		// tutorial one second later. Later calls check whether every character is unlocked and, if
		// so, start the ending one second later.
		if (!ES2.Load<bool>(DataManager.filename + "?tag=isFirstBaked"))
		{
			data.SaveLocal(true, "?tag=isFirstBaked");
			Invoke("ShowMachineTutor", 1f);
		}
		else
		{
			// An empty saved array leaves gotAll true.
			bool[] charaUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");
			bool gotAll = true;

			foreach (bool isUnlocked in charaUnlocked)
			{
				if (!isUnlocked)
				{
					gotAll = false;
				}
			}

			if (gotAll)
			{
				Invoke("InvokeEnding", 1f);
			}
		}
	}

	public void InvokeEnding()
	{
		test.HideIcon();
		ending.InvokeEnding();
	}

	public void SetPush(int seconds)
	{
		EtceteraAndroid.scheduleNotification(seconds, Localization.Get("Tittle_Push"), string.Empty, Localization.Get("Text_Push"));
	}

	public void SetMode(bool isBaking, bool isShukakuMode)
	{
		Debug.Log("SetMode!!!!!!!!!!!!!" + isBaking);
		Debug.Log("SetMode!!!!!!!!!!!!!" + isShukakuMode);
		// Restores the scene for one of three states: baking (smoke, bake music, plate hidden),
		// collecting (breads rebuilt, saved drag progress restored) or idle. When both flags are
		// true, isBaking wins.
		if (isBaking)
		{
			timeManager.smoke.Play();

			AudioController.PlayMusic(bakeMusicName);
			NGUITools.SetActive(timeManager.plateOBJ, false);
			bread.ShowBakeBtn(false);
		}
		else if (isShukakuMode)
		{
			AudioController.PlayMusic(collectMusicName);
			bread.InitBreads();
			dropNum = 1;
			// Restoring the saved drag distance resumes the drag, but dropNum restarts at 1, so
			// the staged drops begin again from the first stage.
			dragDrop.moveAmount = ES2.Load<float>(DataManager.filename + "?tag=moveAmount");

			bread.OnBakingCompleteFukugen();
			SetShukakuMode(true);
			bread.ShowBakeBtn(false);
		}
		else
		{
			AudioController.PlayMusic(collectMusicName);
			SetShukakuMode(false);
		}



	}

	public void ShowTJOfferwall()
	{
		Prime31.Tapjoy.requestPlacement("Offer_Wall");
	}

	public void ShowTJVideoAd()
	{
		twListener.SendTweetMessage( Localization.Get("TextLoadingVideo"));
		bread.HidePVBtn();
		Prime31.Tapjoy.requestPlacement("video_ad");
	}
	/// <summary>
	/// Updates the game data. -- Startとロード時にこれをよぶ
	/// </summary>
	public void UpdateGameData()
	{
		// Overwrites the fields from save without comparing them to the values in memory, so any
		// unsaved change to totalCoins or totalRubies is lost.
		totalCoins = ES2.Load<int>(DataManager.filename + "?tag=totalCoins");
		SetCoinNum(totalCoins);

		totalRubies = ES2.Load<int>(DataManager.filename + "?tag=totalRubies");
		SetRubyNum(totalRubies);

		levelOven = ES2.Load<int>(DataManager.filename + "?tag=machinelevelOVEN");
		levelOndo = ES2.Load<int>(DataManager.filename + "?tag=machinelevelONDO");
		levelShuturyoku = ES2.Load<int>(DataManager.filename + "?tag=machinelevelSHUTURYOKU");
		levelSekigaisen = ES2.Load<int>(DataManager.filename + "?tag=machinelevelSEKIGAISEN");

		UpdateMachineSprite();
	}

	public void UpdateMachineSprite()
	{
		// Below level 12, slot 0 gets the previous level's texture and slot 1 the current one;
		// from level 12 on, both slots get the current level. With levelOven 3 the paths are
		// item_oven02 and item_oven03; with level 1, slot 0 asks for item_oven00.
		if (levelOven < 12)
		{
			filePath = "Oven/";
			// StartCoroutine runs each coroutine up to its first yield at once, so loadingTextures
			// is incremented for every request before the final one starts waiting. Eight requests
			// are started in all.
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_oven" + string.Format("{0:D2}", levelOven - 1), trayTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_oven" + string.Format("{0:D2}", levelOven), trayTextures, 1));
		}
		else
		{
			filePath = "Oven/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_oven" + string.Format("{0:D2}", levelOven), trayTextures, 1));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_oven" + string.Format("{0:D2}", levelOven), trayTextures, 0));
		}

		Debug.LogWarning("ondo" + levelOndo);
		if (levelOndo < 12)
		{
			filePath = "Ondo/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_tempra" + string.Format("{0:D2}", levelOndo - 1), tempraTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_tempra" + string.Format("{0:D2}", levelOndo), tempraTextures, 1));
		}
		else
		{
			Debug.LogWarning("level");
			filePath = "Ondo/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_tempra" + string.Format("{0:D2}", levelOndo), tempraTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_tempra" + string.Format("{0:D2}", levelOndo), tempraTextures, 1));
		}


		Debug.LogWarning("sekigai" + levelSekigaisen);
		if (levelSekigaisen < 12)
		{
			filePath = "Sekigaisen/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_infrared" + string.Format("{0:D2}", levelSekigaisen - 1), infraredTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_infrared" + string.Format("{0:D2}", levelSekigaisen), infraredTextures, 1));
		}
		else
		{
			filePath = "Sekigaisen/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_infrared" + string.Format("{0:D2}", levelSekigaisen), infraredTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_infrared" + string.Format("{0:D2}", levelSekigaisen), infraredTextures, 1));
		}


		Debug.LogWarning("shuturyoku" + levelShuturyoku);
		if (levelShuturyoku < 12)
		{
			filePath = "Shuturyoku/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_watt" + string.Format("{0:D2}", levelShuturyoku - 1), wattTextures, 0));
			// Only this load passes isFinal, so the machine sprites are assigned once this request
			// and the ones before it complete. Each slot-0 texture is read from its array then.
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_watt" + string.Format("{0:D2}", levelShuturyoku), wattTextures, 1, true));
		}
		else
		{
			filePath = "Shuturyoku/";
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_watt" + string.Format("{0:D2}", levelShuturyoku), wattTextures, 0));
			StartCoroutine(LoadAsyncTextureCoroutine(filePath + "item_watt" + string.Format("{0:D2}", levelShuturyoku), wattTextures, 1, true));
		}

		// Breads are rebuilt only when idle, so a running bake or a pending collection keeps its
		// breads.
		if (!timeManager.isBaking && !ES2.Load<bool>(DataManager.filename + "?tag=isShukakuEnabled"))
		{
			bread.InitBreads();
		}
	}

	/// <summary>
	/// Count of texture loads started but not yet finished, shared by every
	/// LoadAsyncTextureCoroutine instance.
	/// </summary>
	private int loadingTextures;

	public System.Collections.IEnumerator LoadAsyncTextureCoroutine(string filePath, Texture2D[] textures, int slot, bool isFinal = false)
	{
		// Counting starts right after the request, so the final loader sees this load as pending.
		ResourceRequest resReq = Resources.LoadAsync<Texture2D>(filePath);
		loadingTextures++;

		//Wait until the Asset is Loaded
		while (!resReq.isDone)
		{
			yield return 0;
		}

		//Put resource into data Buffer
		textures[slot] = resReq.asset as Texture2D;
		loadingTextures--;

		if (isFinal)
		{
			// Waits frame by frame until every started load has stored its texture, then assigns
			// all four machine sprites and both tray sprites from slot 0.
			while (loadingTextures > 0)
			{
				yield return 0;
			}
			Debug.LogWarning("AffectAklTextures");
			machineSprite[0].mainTexture = trayTextures[0];
			traySprite.mainTexture = trayTextures[0];
			traySprite2.mainTexture = trayTextures[0];

			// A missing resource leaves null in its slot. Only the temperature slot is logged, and
			// the null is still assigned.
			if (tempraTextures[0] == null)
			{
				Debug.LogWarning("NULL");
			}

			machineSprite[1].mainTexture = tempraTextures[0];
			machineSprite[2].mainTexture = wattTextures[0];
			machineSprite[3].mainTexture = infraredTextures[0];
		}
	}


	public void SoundBtnYes()
	{
		AudioController.Play(menuBtnYesName);
	}

	public void Test()
	{   
		AddCoin(10);
		AddRuby(10);
	}

	/// <summary>
	/// Adds the coin.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddCoin(int num)
	{
		// Stopping the running count and showing the current total keeps two tweens from writing
		// the label at once. The new tween then counts from the old total to the new one over
		// coinCountTime; for 120 coins plus 30 it counts from 120 to 150.
		iTween.StopByName("countCoin");
		hudTex.Add(num, Color.white, 0);

		SetCoinNum(totalCoins);
		totalCoins += num;

		iTween.ValueTo(this.gameObject,
			iTween.Hash("name", "countCoin", "oncomplete", "OnCoinCountEnd", "oncompletetarget", this.gameObject, "onstart", "OnCoinCountStart",
				"onstarttarget", this.gameObject, "from", totalCoins - num, "to", totalCoins, "time", coinCountTime,
				"onupdate", "SetCoinNum", "onupdatetarget", this.gameObject, "ignoretimescale", false));
	}

	/// <summary>
	/// Minuses the coin.
	/// </summary>
	/// <param name="num">Number.</param>
	public void MinusCoin(int num)
	{
		// No balance check is made here, so a num larger than totalCoins leaves a negative total.
		iTween.StopByName("countCoin");
		hudTex.Add(-num, Color.white, 0);

		SetCoinNum(totalCoins);
		totalCoins -= num;

		iTween.ValueTo(this.gameObject,
			iTween.Hash("name", "countCoin", "oncomplete", "OnCoinCountEnd", "oncompletetarget", this.gameObject, "onstart", "OnCoinCountStart",
				"onstarttarget", this.gameObject, "from", totalCoins + num, "to", totalCoins, "time", coinCountTime,
				"onupdate", "SetCoinNum", "onupdatetarget", this.gameObject, "ignoretimescale", false));


	}

	public void MinusRuby(int num)
	{
		// Uses its own countRuby tween name, so coin and ruby counts can run at the same time.
		iTween.StopByName("countRuby");
		hudTexRuby.Add(-num, Color.white, 0);

		SetRubyNum(totalRubies);
		totalRubies -= num;
		iTween.ValueTo(this.gameObject,
			iTween.Hash("name", "countRuby", "oncomplete", "OnRubyCountEnd", "oncompletetarget", this.gameObject, "onstart", "OnRubyCountStart",
				"onstarttarget", this.gameObject, "from", totalRubies + num, "to", totalRubies, "time", coinCountTime,
				"onupdate", "SetRubyNum", "onupdatetarget", this.gameObject, "ignoretimescale", false));


	}

	/// <summary>
	/// Adds the ruby.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddRuby(int num)
	{

		iTween.StopByName("countRuby");
		hudTexRuby.Add(num, Color.white, 0);

		SetRubyNum(totalRubies);
		totalRubies += num;
		iTween.ValueTo(this.gameObject,
			iTween.Hash("name", "countRuby", "oncomplete", "OnRubyCountEnd", "oncompletetarget", this.gameObject, "onstart", "OnRubyCountStart",
				"onstarttarget", this.gameObject, "from", totalRubies - num, "to", totalRubies, "time", coinCountTime,
				"onupdate", "SetRubyNum", "onupdatetarget", this.gameObject, "ignoretimescale", false));


	}

	/// <summary>
	/// Raises the ruby count end event.
	/// </summary>
	public void OnRubyCountEnd()
	{
		// The ruby label shares coinDefaultColor and coinCountingColor with the coin label.
		rubyLabel.color = coinDefaultColor;
		rubyLabel.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Raises the ruby count start event.
	/// </summary>
	public void OnRubyCountStart()
	{
		rubyLabel.color = coinCountingColor;
		rubyLabel.gameObject.transform.localScale = new Vector3(1.1f, 1.2f, 1f);
	}

	/// <summary>
	/// Sets the ruby number.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetRubyNum(int num)
	{
		// iTween calls this by name on each update with the current tweened value.
		rubyLabel.text = num.ToString();
	}

	public void OnBackKey()
	{

	}



	/// <summary>
	/// Raises the coin count end event.
	/// </summary>
	public void OnCoinCountEnd()
	{
		coinLabel.color = coinDefaultColor;
		coinLabel.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Raises the coin count start event.
	/// </summary>
	public void OnCoinCountStart()
	{
		coinLabel.color = coinCountingColor;
		coinLabel.gameObject.transform.localScale = new Vector3(1.1f, 1.2f, 1f);
	}


	/// <summary>
	/// Sets the coin number.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetCoinNum(int num)
	{

		coinLabel.text = num.ToString();

	}

	/// <summary>
	/// Fades the camera.
	/// </summary>
	public void CameraFade()
	{
		// isFade records that a fade was started, so OnCameraFaded only reverses a fade that this
		// method began.
		if (isFadeEnabled)
		{
			fadeTween.enabled = true;
			fadeCollider.enabled = true;
			isFade = true;

			fadeTween.PlayForward();
		}

	}

	public void OnCameraFaded()
	{
		if (isFade)
		{
			fadeTween.enabled = false;
			fadeCollider.enabled = false;
			isFade = false;

			fadeTween.PlayReverse();
		}

	}


	public void BakingCompletes(bool isOverBaked)
	{

		doneEffect.PlayAnimation(0);
		AudioController.Play("kansei");
		bread.OnBakingComplete(isOverBaked);

	}

	public void ShowBakeBtn(bool isShow)
	{
		bread.ShowBakeBtn(isShow);
	}

	/// <summary>
	/// Raises the start bake event.
	/// </summary>
	/// <param name="isMahou">If set to <c>true</c> the magic is used.</param>
	public void OnStartBake(bool isMahou)
	{
		ShowBakeBtn(false);

		// With magic, the particle and sounds play and the tweet prompt waits three seconds
		// through Invoke on OnMahouAnimed. Without magic, the prompt comes at once.
		if (isMahou)
		{
			mahouParticle.Play();
			AudioController.Play("mahou");
			AudioController.Play("shan");

			Invoke("OnMahouAnimed", 3f);
		}
		else
		{
			InvokeBake();
		}
	}

	private void InvokeBake()
	{
		// The tweet offer appears while tweetNum is 0 to 3. After that the bake starts at full
		// length without the offer.
		if (tweetNum > 3)
		{
			StartBake(false);
		}
		else
		{
			menu.ShowYesNo(YesNoType.tweet, string.Empty);
		}
	}

	/// <summary>
	/// Raises the mahou animed event.
	/// </summary>
	public void OnMahouAnimed()
	{
		// The particle may already have stopped on its own, so Stop is called only while it is
		// still playing.
		if (mahouParticle.isPlaying)
		{
			mahouParticle.Stop();
		}

		AudioController.Stop("shan");

		InvokeBake();
	}

	public void Tet()
	{

	}

	/// <summary>
	/// Starts the bake.
	/// </summary>
	public void StartBake(bool isTweeted)
	{
		data.SaveLocal(false, "?tag=isShukakued");

		// A tweeted bake takes half as long: with bakingTime 20 it lasts 600 seconds instead of
		// 1200.
		if (isTweeted)
		{
			timeManager.StartTimer(bakingTime * 60f / 2, bakingTime * 60f / 2);
		}
		else
		{
			timeManager.StartTimer(bakingTime * 60f, bakingTime * 60f);
		}

	}

	/// <summary>
	/// Sets the shukaku mode.
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void SetShukakuMode(bool isOn)
	{
		// Entering collecting resets the drop stage and enables drag input. Leaving it also
		// rebuilds the breads and clears the drag distance, so the next round starts from zero.
		if (isOn)
		{
			isShukakuMode = true;

			dropNum = 1;
			dragDrop.EnableCollider(true);
		}
		else
		{
			isShukakuMode = false;
			dragDrop.EnableCollider(false);
			bread.InitBreads();
			dropNum = 1;
			dragDrop.moveAmount = 0;
		}
	}

	/// <summary>
	/// Shows the missed.
	/// </summary>
	public void ShowMissed()
	{
		missed.PlayAnimation(0);
	}

	public void HideMissed()
	{
		missed.ResetAnimation();
	}


	/// <summary>
	/// Drag distance at which every remaining bread is dropped; the staged drops use fractions of
	/// it.
	/// </summary>
	public float dropAllAmount = 2000f;

	/// <summary>
	/// Current drop stage, passed to bread.RandomDrop. It steps 1, 2, 4, and then 8 when levelOven
	/// is 3 or more.
	/// </summary>
	private int dropNum = 1;
	private float lastMove = 2000f;

	public void OnMoveBreadContainer(float moveAmount)
	{
		// Below oven level 3 there are three stages, otherwise four. With dropAllAmount 2000, a
		// drag over 200 fires stage 1, over 600 stage 2, over 1700 stage 4 (upgraded oven only),
		// and over 2000 drops everything. Each call advances at most one stage, so even one large
		// jump needs further calls.
		if (levelOven < 3)
		{
			switch (dropNum)
			{
				case 1:
					if (moveAmount / dropAllAmount > 0.1f)
					{
						bread.RandomDrop(dropNum);
						dropNum = 2;
					}

					break;
				case 2:
					if (moveAmount / dropAllAmount > 0.3f)
					{
						bread.RandomDrop(dropNum);
						dropNum = 4;
					}

					break;
				case 4:
					if (moveAmount > dropAllAmount)
					{
						DropAll();
					}

					break;
			}
		}
		else
		{
			switch (dropNum)
			{
				case 1:
					if (moveAmount / dropAllAmount > 0.1f)
					{
						bread.RandomDrop(dropNum);
						dropNum = 2;
					}

					break;
				case 2:
					if (moveAmount / dropAllAmount > 0.3f)
					{
						bread.RandomDrop(dropNum);
						dropNum = 4;
					}

					break;
				case 4:
					if (moveAmount / dropAllAmount > 0.85f)
					{
						bread.RandomDrop(dropNum);
						dropNum = 8;
					}

					break;
				case 8:
					if (moveAmount > dropAllAmount)
					{
						DropAll();
					}

					break;
			}
		}

	}

	public void DropAll()
	{
		// Resets the stage and the drag distance, so a later collecting round starts from the
		// first stage.
		dropNum = 1;
		lastMove = 2000f;
		dragDrop.moveAmount = 0;
		bread.DropAll();
	}

	public void UnlockChara(int num)
	{
		// Recomputes the collection progress from the saved flags.
		SetCollectionBtn();
	}

	public void OnSelectionChange()
	{
		// Debug popup handler. Each branch matches one exact entry text, so renaming an entry in
		// the popup disables its branch.
		string selected = debugPop.value;

		// The two quick-bake entries both run a two-unit timer; the second one also sets
		// is100Rare.
		if (selected.Equals("秒速焼き"))
		{
			ShowBakeBtn(false);
			is100Rare = false;
			timeManager.StartTimer(2, 2);
		}
		else if (selected.Equals("秒速焼き(100%レア）"))
		{
			ShowBakeBtn(false);
			is100Rare = true;
			timeManager.StartTimer(2, 2);
		}
		else if (selected.Equals("次のレアを出現したことに"))
		{
			// Unlocks only the first locked character, then saves and refreshes the collection
			// meter.
			bool[] charaUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");

			for (int i = 0; i < charaUnlocked.Length; i++)
			{
				if (!charaUnlocked[i])
				{
					charaUnlocked[i] = true;
					break;
				}
			}

			data.SaveLocal(charaUnlocked, "?tag=charaUnlocked");
			SetCollectionBtn();
		}
		else if (selected.Equals("サブアイテム開放（出力)"))
		{
			// Each of the three sub-item entries sets the first false flag in its saved array to
			// true and saves the array back.
			bool[] subItemEnabledSHUTURYOKU = ES2.LoadArray<bool>(DataManager.filename + "?tag=subItemEnabledSHUTURYOKU");

			for (int i = 0; i < subItemEnabledSHUTURYOKU.Length; i++)
			{
				if (!subItemEnabledSHUTURYOKU[i])
				{
					subItemEnabledSHUTURYOKU[i] = true;
					break;
				}
			}

			data.SaveLocal(subItemEnabledSHUTURYOKU, "?tag=subItemEnabledSHUTURYOKU");


		}
		else if (selected.Equals("サブアイテム開放（温度)"))
		{
			bool[] subItemLocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=subItemLockedONDO");

			for (int i = 0; i < subItemLocked.Length; i++)
			{
				if (!subItemLocked[i])
				{
					subItemLocked[i] = true;
					break;
				}
			}

			data.SaveLocal(subItemLocked, "?tag=subItemLockedONDO");
		}
		else if (selected.Equals("サブアイテム開放（赤外線)"))
		{
			bool[] subItemEnabledSEKIGAISEN = ES2.LoadArray<bool>(DataManager.filename + "?tag=subItemEnabledSEKIGAISEN");

			for (int i = 0; i < subItemEnabledSEKIGAISEN.Length; i++)
			{
				if (!subItemEnabledSEKIGAISEN[i])
				{
					subItemEnabledSEKIGAISEN[i] = true;
					break;
				}
			}

			data.SaveLocal(subItemEnabledSEKIGAISEN, "?tag=subItemEnabledSEKIGAISEN");
		}
		else if (selected.Equals("全コンプ"))
		{
			// Marks every character unlocked and saves directly with ES2 rather than through
			// data.SaveLocal, then reloads the collection menu.
			bool[] charaUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");
			Debug.Log("All Comped" + charaUnlocked.Length);
			for (int i = 0; i < charaUnlocked.Length; i++)
			{
				charaUnlocked[i] = true;
			}

			ES2.Save(charaUnlocked, DataManager.filename + "?tag=charaUnlocked");


			collectionMenu.InitData();
		}
		else if (selected.Equals("擬似抽選"))
		{
			bread.ChusenGiji();
		}
		else if (selected.Equals("レア出現"))
		{
			popup.Show(2, string.Empty);
			bread.ChusenGiji();
		}
		else if (selected.Equals("コイン購入"))
		{
			// The save writes the new total first; AddCoin then updates the field and animates the
			// label to the same value.
			data.SaveLocal(totalCoins + 5000, "?tag=totalCoins");
			AddCoin(5000);
		}
	}

	/// <summary>
	/// Rares to book.
	/// </summary>
	public void RareToBook(bool isShow)
	{
		// Showing restarts both tweens from the beginning, so the rare animation replays every
		// time.
		if (isShow)
		{
			AudioController.Play("magical");
			NGUITools.SetActive(rareBread, true);
			tpRare.ResetToBeginning();
			tsRare.ResetToBeginning();

			tpRare.PlayForward();
			tsRare.PlayForward();
		}
		else
		{
			NGUITools.SetActive(rareBread, false);
		}
	}

	/// <summary>
	/// Shakes the camera.
	/// </summary>
	public void ShakeCamera(bool isAudio)
	{
		if (isAudio)
		{
			AudioController.Play("starShake");
		}

		camera.Shake();
	}

	/// <summary>
	/// Raises the scaled rare event.
	/// </summary>
	public void OnScaledRare()
	{
		// Hides the rare bread, shakes the camera without the shake sound, then plays the book
		// sound, particle and button scale.
		RareToBook(false);
		ShakeCamera(false);
		AudioController.Play("In_Book");
		inBook.Play();

		tsBtn.ResetToBeginning();
		tsBtn.PlayForward();
	}

	public void OnTweetBtn()
	{
		menu.tweet.Show();
	}

	private void completionHandler(string error, object result)
	{
		// Errors are ignored; only a successful result is logged.
		if (error != null)
		{
		}
		else
		{
			Prime31.Utils.logObject(result);
		}
	}




	public void TakePic(string message, bool isTextureFromFile)
	{
		// Runs one capture at a time: calls made during a running capture are dropped until
		// ScreenshotEncode clears isTaking.
		if (isTaking)
			return;

		this.isTextureFromFile = isTextureFromFile;
		this.message = message;
		isTaking = true;

		StartCoroutine(ScreenshotEncode());
	}

	/// <summary>
	/// Screenshots the encode.
	/// </summary>
	/// <returns>The encode.</returns>
	private System.Collections.IEnumerator ScreenshotEncode()
	{
		if (!isTextureFromFile)
		{
			// Hides the tweet panel so the screen capture does not include it.
			NGUITools.SetActive(tweet.gameObject, false);
		}

		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// create a texture to pass to encoding

		Texture2D texture;
		if (isTextureFromFile)
		{
			texture = textureFile;
		}
		else
		{
			// ReadPixels copies from the current render target, which is why the capture waits for
			// the end of the frame first.
			texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			// put buffer into texture
			texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
			texture.Apply();
		}

		if (!isTextureFromFile)
		{
			NGUITools.SetActive(tweet.gameObject, true);
		}

		yield return 0;

		// encode texture into PNG
		string filepath = string.Empty;
		byte[] bytes = null;

		if (texture != null)
		{
			bytes = texture.EncodeToPNG();

			// The file name holds only the day, so captures made on the same day reuse one path.
			// The file is deleted after posting.
			filepath = Application.persistentDataPath + "/kaopan" + DateTime.Now.ToString("dd-MM-yy") + ".png";
			File.WriteAllBytes(filepath, bytes);
		}

		yield return new WaitForEndOfFrame();

		// An empty path means no texture was available, so only the message is posted.
		if (string.Empty == filepath)
		{
			Prime31.TwitterAndroid.postStatusUpdate(message);
		}
		else
		{
			Prime31.TwitterAndroid.postStatusUpdate(message, bytes);
		}

		// Only the screenshot texture is destroyed. textureFile is a loaded asset and is kept for
		// later posts.
		if (!isTextureFromFile)
		{
			DestroyObject(texture);
		}

		if (string.Empty != filepath)
		{
			File.Delete(filepath);
		}
		isTaking = false;
	}

	public void OnTap_Collection()
	{
		// Toggles the collection menu; the music, the bake slider and the purchase buttons switch
		// with it. Closing always plays the bake music, even when nothing is baking.
		if (isShowingCollection)
		{
			isShowingCollection = false;

			if (timeManager.isBaking)
			{
				timeManager.ShowSlider(false);
			}

			AudioController.PlayMusic(bakeMusicName);
			AudioController.Play("btn_Positive");
			collectionMenu.Hide();

			ShowCoinBtn(true);
		}
		else
		{
			isShowingCollection = true;

			if (timeManager.isBaking)
			{
				timeManager.ShowSlider(true);
			}

			AudioController.PlayMusic(collectMusicName);
			AudioController.Play("btn_cancel");
			collectionMenu.Show();

			ShowCoinBtn(false);
		}
	}

	public void ShowCoinBtn(bool isOn)
	{
		if (isOn)
		{
			plusCoinBtn.enabled = true;
			plusRubyBtn.enabled = true;
		}
		else
		{
			plusCoinBtn.enabled = false;
			plusRubyBtn.enabled = false;
		}
	}

	public void OnBuyCoin()
	{
		coinMenu.Show(true);
	}

	public void OnBuyRuby()
	{
		coinMenu.Show(false);
	}

	public void OnTapSekigaisen()
	{
		shuturyoku.Show(PanelType.Sekigaisen);
	}

	public void OnTapOndo()
	{
		shuturyoku.Show(PanelType.Ondo);
	}

	public void OnTapShuturyoku()
	{
		shuturyoku.Show(PanelType.Shuturyoku);
	}

	public void OnTapOven()
	{
		shuturyoku.Show(PanelType.Oven);
	}

	public void ShowGotRare()
	{
		gotRare.PlayAnimation(0);
	}

	public void HideGotRare()
	{
		gotRare.ResetAnimation();
	}

	public void SetCollectionBtn()
	{
		// Progress is the share of true flags. With 12 of 48 unlocked, percent is 0.25, the sprite
		// fill is 0.75 and the label shows 25%. FloorToInt rounds down, so 47 of 48 shows 97%.
		bool[] breadUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");
		int unlockedNum = 0;

		for (int i = 0; i < breadUnlocked.Length; i++)
		{
			if (breadUnlocked[i])
			{
				unlockedNum++;
			}
		}

		float percent = (float)unlockedNum / breadUnlocked.Length;
		collectionSprite.fillAmount = 1.0f - percent;

		collectionpercentLabel.text = Mathf.FloorToInt(percent * 100) + "%";
	}

	public void ShowMachineTutor()
	{
		tutor.Show();
	}
}
