/*
 * Shared modal popup that shows one panel at a time: yes/no confirmations for purchases, tweets
 * and mahou, or info and character popups. ShowYesNo and the ShowPopUp overloads deactivate the
 * previous OBJ_Current, choose and fill a new panel, and play the open tweens. OnYes and OnNo both
 * close through Hide, which plays those tweens in reverse. OnPositioned is where results happen:
 * on opening it shows the matching buttons, and on closing it acts on the stored yesnoType,
 * isYesed, popupType and id. A choice therefore takes effect only after the close has run.
 */
using UnityEngine;
using System.Collections;

public class PopUpMenu : MonoBehaviour {
	public UILabel itemKakaku;
	
	public GameObject OBJ_Tweet;
	public GameObject OBJ_Tutor;
	public GameObject OBJ_Chara;
	public GameObject OBJ_BuyItem;
	public GameObject OBJ_BuyCoin;
	public GameObject OBJ_Current;
	public GameObject OBJ_Mahou;
	public GameObject OBJ_Info;
	public GameObject OBJ_Double;
	
	public UILabel discLabel;
	public UITexture discSprite;
	
	/// <summary>
	/// Read on close for popups that are not yes/no, and by Hide to choose which buttons to hide.
	/// </summary>
	private PopUpType popupType = PopUpType.tutor_1;
	/// <summary>
	/// Cleared by every Show call and set only by OnYes, so any other close counts as No.
	/// </summary>
	private bool isYesed = false;
	/// <summary>
	/// Selects which state OnPositioned and Hide use: yesnoType and isYesed when true, popupType
	/// and id when false.
	/// </summary>
	private bool isYesNo = false;
	
	private YesNoType yesnoType;
	
	public AnimatedButton AnimBtnTweet;
	/// <summary>
	/// Character index for chara_desc; for info_tweeted_fail it picks which tweet panel to reopen
	/// (0 or 1).
	/// </summary>
	private int id;
	
	public UITexture itemSprite;
	public UISprite coinRubySprite;
	public UILabel coinRubyLabel_messgae;
	public UILabel coinRubyLable_Num;
	public UILabel itemKoukaLable;
	
	/// <summary>
	/// Resource folder prefix; buyItem switches it to SubItems/, and chara_desc sets Bread_Mosaic/
	/// again before each of its loads.
	/// </summary>
	private string filePath = "Bread_Mosaic/";
	public string charaPopupDesc;
	public UILabel info_tittle;
	public UILabel info_message;
	public UILabel nameLabel;
	public TweetPanel tweet;
	
	public AnimatedButton animBtn;
	public AnimatedButton animBtnYes;
	public AnimatedButton animBtnNo;
	public TweenPosition bgTween;
	public GameObject bgOBJ;
	public TweenAlpha fadeAlpha;
	public TweenAlpha bgAlpha;
	
	public GameManager manager;
	public ShowRareManager rare;
	
	/// <summary>
	/// True while shown; Hide clears it before reversing the tweens, so OnPositioned and OnFaded
	/// take their closing branches.
	/// </summary>
	private bool isOpen;
	
	public void OnTweetCollection(){
		tweet.ShowWhenRare();
	}
	
	/// <summary>
	/// isYesed must be set before Hide, because the answer is read later in OnPositioned once the
	/// close finishes.
	/// </summary>
	public void OnYes(){
		isYesed = true;
		Hide();
	}
	
	public void OnNo(){
		Hide();
	}
	
	/// <summary>
	/// itemSpriteName is a quantity for buyCoin and buyRuby, a resource name under SubItems for
	/// buyItem, and only a log value for buyMachine.
	/// </summary>
	public void ShowYesNo(YesNoType type, string itemSpriteName, string kakaku = ""){	
		AudioController.Play("popup_show");
		//最初のメニューにリセット
		
		isYesed = false;
		NGUITools.SetActive(this.gameObject,true);
		isYesNo = true;
		yesnoType = type;
		// Hides the previous popup's panel before OBJ_Current is reassigned below.
		NGUITools.SetActive(OBJ_Current,false);
		
		switch( type ){
		case YesNoType.buyCoin: 
			// A quantity not listed leaves coinRubySprite with its last sprite, while the label
			// still shows the quantity, e.g. "×2000".
			if(itemSpriteName.Equals("1000")){
				coinRubySprite.spriteName = "item_ruby05";
			}else if(itemSpriteName.Equals("5000")){
				coinRubySprite.spriteName = "item_ruby06";
			}else if(itemSpriteName.Equals("10000")){
				coinRubySprite.spriteName = "item_ruby07";
			}else if(itemSpriteName.Equals("15000")){
				coinRubySprite.spriteName = "item_ruby08";
			}
			coinRubyLable_Num.text = "×" + itemSpriteName;
			coinRubyLabel_messgae.text = Localization.Get("Message_Buy_Coin");
			OBJ_Current = OBJ_BuyCoin;
			break;
		case YesNoType.buyRuby:
			if(itemSpriteName.Equals("1")){
				coinRubySprite.spriteName = "item_ruby00";
				
			}else if(itemSpriteName.Equals("8")){
				coinRubySprite.spriteName = "item_ruby01";
				
			}else if(itemSpriteName.Equals("15")){
				coinRubySprite.spriteName = "item_ruby02";
				
			}else if(itemSpriteName.Equals("30")){
				coinRubySprite.spriteName = "item_ruby03";
				
			}else if(itemSpriteName.Equals("70")){
				coinRubySprite.spriteName = "item_ruby04";
				
			}
			coinRubyLable_Num.text = "×" + itemSpriteName;
			coinRubyLabel_messgae.text = Localization.Get("Message_Buy_Ruby");
			// Coin and ruby purchases share the OBJ_BuyCoin panel and differ only in sprite and
			// message.
			OBJ_Current = OBJ_BuyCoin;
			break;
		case YesNoType.buyMachine:
			// Size depends on the current machine's spriteNameBase, not on itemSpriteName: the
			// oven gets 109×109, the three other listed machines 146×109, and any other name keeps
			// the last size.
			if(manager.shuturyoku.spriteNameBase.Equals("item_oven")){
				Debug.Log("MACHINE" + itemSpriteName);
				itemSprite.width = 109;
				itemSprite.height = 109;
				itemKoukaLable.text = Localization.Get("Message_BuyOven");
			}else{
				itemKoukaLable.text = Localization.Get("Message_Buy");
				if(manager.shuturyoku.spriteNameBase.Equals("item_infrared")){
					itemSprite.width = 146;
					itemSprite.height = 109;
				}else if(manager.shuturyoku.spriteNameBase.Equals("item_watt")){
					itemSprite.width = 146;
					itemSprite.height = 109;
				}else if(manager.shuturyoku.spriteNameBase.Equals("item_tempra")){
					itemSprite.width = 146;
					itemSprite.height = 109;
				}
			}
			itemKakaku.text = kakaku;
			OBJ_Current = OBJ_BuyItem;
			break;
		case YesNoType.buyItem:
			Debug.LogWarning("buy subitems");
			itemKoukaLable.text = Localization.Get("Message_Buy_Sub");
			itemKakaku.text = kakaku;
			OBJ_Current = OBJ_BuyItem;
			filePath = "SubItems/";
			// The texture arrives asynchronously, so the panel opens first and itemSprite changes
			// texture when the load completes.
			StartCoroutine(LoadAsyncTextureCoroutine (filePath + itemSpriteName,false));
			break;
		case YesNoType.tweet:
			
			OBJ_Current = OBJ_Tweet;
			break;
		case YesNoType.doubleCoin:
			OBJ_Current = OBJ_Double;
			break;
		case YesNoType.mahou:
			OBJ_Current = OBJ_Mahou;
			break;
		// These types leave OBJ_Current unchanged, so the panel hidden above is shown again.
		case YesNoType.start:
			break;
		case YesNoType.title:
			break;
		case YesNoType.stamp:
			break;
		case YesNoType.button:
			break;
		}
		// The opening sequence is the same in every Show method; with isOpen true, a later
		// OnPositioned shows the buttons.
		NGUITools.SetActive(OBJ_Current,true);
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		fadeAlpha.PlayForward();
		
		bgAlpha.PlayForward();
	}
	
	//<summary>UnityEngine.Textureを受け取るバージョンのShowYesNo</summary>
	public void ShowYesNo(YesNoType type, UnityEngine.Texture itemTexture, string kakaku, int itemNum ){
		AudioController.Play("popup_show");
		//最初のメニューにリセット
		
		isYesed = false;
		NGUITools.SetActive(this.gameObject,true);
		isYesNo = true;
		yesnoType = type;
		NGUITools.SetActive(OBJ_Current,false);
		
		itemSprite.mainTexture = itemTexture;
		if(itemNum == 0){
			itemSprite.width = 109;
			itemSprite.height = 109;
			itemKoukaLable.text = Localization.Get("Message_BuyOven");
		}else{
			itemKoukaLable.text = Localization.Get("Message_Buy");
			if(itemNum == 1){
				itemSprite.width = 146;
				itemSprite.height = 109;
			}else if(itemNum == 2){
				itemSprite.width = 146;
				itemSprite.height = 109;
			}else if(itemNum == 3){
				itemSprite.width = 146;
				itemSprite.height = 109;
			}
		}
		itemKakaku.text = kakaku;
		OBJ_Current = OBJ_BuyItem;
		
		NGUITools.SetActive(OBJ_Current,true);
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		fadeAlpha.PlayForward();
		
		bgAlpha.PlayForward();
		
	}
	
	/// <summary>
	/// Polls the request once per frame until it is done, then sets the texture on discSprite for
	/// characters or on itemSprite otherwise; a missing asset is logged and the texture becomes
	/// null.
	/// </summary>
	public IEnumerator LoadAsyncTextureCoroutine(string filePath,bool isChara){
		Debug.LogWarning("Load Texture isChara== " + filePath );
		ResourceRequest resReq = Resources.LoadAsync<Texture2D>(filePath);
        while (!resReq.isDone) {
            Debug.Log("Loading progress:"+ resReq.progress);
            yield return 0;
        }
		if(isChara){
			discSprite.mainTexture = resReq.asset as Texture2D;
		}else{
			Debug.LogWarning("Load Texture SetSubitems");
			if(resReq.asset == null ){
				Debug.LogError("Asset is null");
				
			}
			itemSprite.mainTexture = resReq.asset as Texture2D;
		}
        yield break;
    }
	
	/// <summary>
	/// Opens an info, tutorial or character popup; id is used here and kept for OnPositioned.
	/// </summary>
	public void ShowPopUp(PopUpType type, int id){
		Debug.LogError("ShowPopUp" + type);
		isYesed = false;
		//最初のメニューにリセット
		AudioController.Play("popup_show");
		NGUITools.SetActive(this.gameObject,true);
		NGUITools.SetActive(OBJ_Current,false);
		// Undoes the black tint that a locked character popup may have left.
		discSprite.color = Color.white;
		isYesNo = false;
	
		popupType = type;
		this.id = id;
		
		switch( type ){
		case PopUpType.chara_desc:			
			// Both branches load the same image; a locked character is hidden by question marks
			// and a black tint instead.
			if( manager.collectionMenu.charaUnlockedFlags[id] ){
				OBJ_Current = OBJ_Chara;
				nameLabel.text = manager.breadNames[id];
				discLabel.text = manager.charaDescs[id];
				
				filePath = "Bread_Mosaic/";
				// D2 pads the id to two digits: id 7 loads Bread_Mosaic/bread_fail07, id 12 loads
				// bread_fail12.
				StartCoroutine(LoadAsyncTextureCoroutine (filePath + "bread_fail" + string.Format("{0:D2}",id),true));
			}else{
				OBJ_Current = OBJ_Chara;
				Debug.Log("id=" + id);
				nameLabel.text = "????????";
				discLabel.text = "????????";
				
				filePath = "Bread_Mosaic/";
				StartCoroutine(LoadAsyncTextureCoroutine (filePath + "bread_fail" + string.Format("{0:D2}",id),true));
				discSprite.color = Color.black;
			}			
			break;
		case PopUpType.tutor_1:
			OBJ_Current = OBJ_Tutor;
			break;
		case PopUpType.info_noCoin:
			OBJ_Current = OBJ_Info;
			info_tittle.text = Localization.Get("TittleNoCoin");
			info_message.text = Localization.Get("MessageNoCoin");
			break;
		case PopUpType.info_noRuby:
			OBJ_Current = OBJ_Info;
			info_message.text = Localization.Get("MessageNoRuby");
			info_tittle.text = Localization.Get("TitleNoRuby");
			break;
		case PopUpType.info_errorLoadingData:
			OBJ_Current = OBJ_Info;
			info_message.text = Localization.Get("MessageErrorDataLoad");
			info_tittle.text = Localization.Get("TitleErrorDataLoad");
			break;
		case PopUpType.info_tweeted:
			OBJ_Current = OBJ_Info;
			info_message.text = Localization.Get("MessageTweeted");
			info_tittle.text = Localization.Get("TitleTweeted");
			break;
		case PopUpType.info_tweeted_fail:
			OBJ_Current = OBJ_Info;
			info_message.text = Localization.Get("MessageTweetedFail");
			info_tittle.text = Localization.Get("TitleTweetedFail");
			break;
		case PopUpType.tutor_Sub:
			Debug.Log("tutor_Sub");
			OBJ_Current = OBJ_Info;
			info_message.text = Localization.Get("TextTutorSub");
			info_tittle.text = Localization.Get("TittleTutorSub");
			break;
		}
		NGUITools.SetActive(OBJ_Current,true);
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
		
	}
	/// <summary>
	/// Shows the caller's message text unchanged; types other than the two below keep OBJ_Current
	/// and its texts as they were.
	/// </summary>
	public void ShowPopUp(PopUpType type, string message){
		
		isYesed = false;
		//最初のメニューにリセット
		AudioController.Play("popup_show");
		NGUITools.SetActive(this.gameObject,true);
		NGUITools.SetActive(OBJ_Current,false);
		discSprite.color = Color.white;
		isYesNo = false;
	
		popupType = type;
		
		switch( type ){
		case PopUpType.info_purchased:
			OBJ_Current = OBJ_Info;
			info_tittle.text = Localization.Get("Tittle_Purchased");
			info_message.text = message;
		break;
		case PopUpType.info_purchase_error:
			OBJ_Current = OBJ_Info;
			info_message.text = message;
			info_tittle.text = Localization.Get("Tittle_Purchase_Failled");
			break;
		}
		NGUITools.SetActive(OBJ_Current,true);
		isOpen = true;
		NGUITools.SetActive(bgOBJ,true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject,true);
		fadeAlpha.PlayForward();	
		bgAlpha.PlayForward();
		
	}
	
	/// <summary>
	/// With isOpen false the popup has just closed and the stored answer is acted on; with isOpen
	/// true it has just opened and the matching buttons are shown.
	/// </summary>
	public void OnPositioned(){
		if(!isOpen){
			Debug.Log("OnPositioned " + yesnoType);			
			Debug.Log("isYes= " + isYesed);
			Debug.Log("isYesNo= " + isYesNo);
			// Resets the background position and alpha so the next open starts from the same
			// state.
			bgOBJ.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(bgOBJ,false);
			bgAlpha.alpha = 0.2f;
			if(isYesNo == true ){
				if(isYesed == true){					
					switch(yesnoType){
					case YesNoType.buyItem:
						manager.shuturyoku.OnBuySubItmeYes();
						break;
					case YesNoType.buyMachine:
						manager.shuturyoku.OnBuyMachineYes();
						break;
					case YesNoType.buyRuby:
						manager.BuyingRequest(BuyingRequestId.ruby);
						break;
					case YesNoType.buyCoin:
						manager.BuyingRequest(BuyingRequestId.coin);
						break;
					case YesNoType.tweet:
						tweet.ShowWhenSpeedUp();
					break;
					case YesNoType.doubleCoin:
						tweet.ShowWhenDoubleUp();
						break;
					case YesNoType.mahou:
						Debug.Log("++++++++++++++++++++ ");
						
					 	manager.data.SaveLocal(true,"?tag=isUsedMahou",true);
						
						//ルビー残数を記録
						manager.data.SaveLocal(manager.totalRubies-2,"?tag=totalRubies",true);
						manager.MinusRuby(2);
						
						//焼き時間短縮
						manager.OnStartBake(true);
						break;
					}
				}else{
					// Without Yes, only tweet and mahou do anything; purchase types simply close.
					switch(yesnoType){
					case YesNoType.tweet:
						manager.StartBake(false);
						break;
					case YesNoType.mahou:
						manager.data.SaveLocal(false,"?tag=isUsedMahou",true);
						
						manager.OnStartBake(false);
					break;
					}
				}
			}else{
				// Of the info popups, only info_tweeted_fail acts on close, reopening the tweet
				// panel chosen by id; other ids do nothing.
				if(popupType == PopUpType.info_tweeted_fail){
					switch(id){
						case 0:
							manager.menu.tweet.Show();
						break;
						case 1:
							manager.menu.tweet.ShowWhenSpeedUp();
							break;
					}
				}
			}
		}else{
			if(isYesNo == true ){
				if(yesnoType == YesNoType.mahou){
					// Reads the saved ruby total rather than manager.totalRubies; with fewer than
					// 2 rubies, Yes is still shown but disabled.
					if( ES2.Load<int>(DataManager.filename + "?tag=" +  "totalRubies" ) >= 2){
						animBtnNo.Show();
						animBtnYes.SetEnabled(true);
						animBtnYes.Show();
					}else{
						animBtnYes.SetEnabled(false);
						animBtnYes.Show();
						animBtnNo.Show();
					}
				}else{
					animBtnYes.SetEnabled(true);
					animBtnNo.Show();
					animBtnYes.Show();
				}
			}else{
				// Character popups show No and Tweet, and other info popups show the single
				// button, matching what Hide later hides.
				if( popupType == PopUpType.chara_desc ){
					animBtnNo.Show();
					AnimBtnTweet.Show();
				}else{
					animBtn.Show();
				}
			}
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
		// OnYes and OnNo both close through here, so both play the cancel sound.
		AudioController.Play("btn_cancel");
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		
		bgTween.PlayReverse();
		
		// Chosen by the same tests as in OnPositioned: a yes/no popup uses Yes and No, chara_desc
		// the No and Tweet buttons, other popups the single button.
		if( isYesNo == true ){
			animBtnYes.Hide();
			animBtnNo.Hide();
		}else if( popupType == PopUpType.chara_desc ){
			animBtnNo.Hide();
			AnimBtnTweet.Hide();
		}else{
			animBtn.Hide();
		}
	}
}
