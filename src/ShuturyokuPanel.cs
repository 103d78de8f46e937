/*
 * Runs an upgrade panel for one of four machine kinds chosen by PanelType. Show stores the kind,
 * and SetContents loads that kind's prices, level and sub-item flags from ES2 save tags before
 * opening tweens play. OnBuyMachine and OnBuySubItem check coins and open a yes/no dialog. The Yes
 * handlers set isMachine and send a buying request, and OnBuyingReady then charges coins, raises
 * the level or marks the sub-item bought, saves, refreshes and hides the panel. Closing happens in
 * two phases: Hide clears isOpen and reverses the tweens, and OnPositioned and OnFaded finish the
 * teardown while isOpen is false.
 */
using System;
using UnityEngine;
public class ShuturyokuPanel : MonoBehaviour
{
	public UILabel tittleLavel;
	public UILabel tittleLavel_oven;
	/// <summary>
	/// Index i here matches index i in subItemButtons, priceTags, subItemsHatena,
	/// subItemsAlreadyBuyed, both bool arrays, priceLabel and prices_subItem. SetSubItems walks up
	/// to subItems.Length, so each of those arrays needs at least that many entries.
	/// </summary>
	public UISprite[] subItems;
	public PanelType panelType = PanelType.Shuturyoku;
	/// <summary>
	/// Levels 1 to 12 can still be bought, and 13 or more counts as max, so prices[levelNum - 1] is
	/// the cost of the next level.
	/// </summary>
	public int levelNum = 1;
	public AutoButton[] subItemButtons;
	public GameObject[] subItemsAlreadyBuyed;
	public bool[] subItemEnabled; //item already buyed
	public bool[] subItemUnlocked;// item unlocked on machine
	public UIButton machineBtn;
	public UIButton machineBtn_oven;
	public UISprite levelUp_Sprite;
	public UISprite levelUp_Sprite_Oven;
	public UITexture NextObjMachine;
	public UITexture NextObjOven;
	public string spriteNameBase = "item_watt";
	public string spriteNamelocked;
	public GameObject[] priceTags;
	public GameObject[] subItemsHatena;
	public GameManager game;
	public UILabel[] priceLabel;
	/// <summary>
	/// Machine level prices, parsed from a localized string of numbers for the current kind.
	/// </summary>
	public int[] prices;
	/// <summary>
	/// Sub-item prices by slot. The Oven case never sets this array, and SetPrice skips sub-item
	/// labels for Oven.
	/// </summary>
	int[] prices_subItem;
	public GameObject machiePriceTag;
	public UILabel machinePriceLabel;
	public GameObject machiePriceTag_Oven;
	public UILabel machinePriceLabel_Oven;
	public GameObject OvenOBJ;
	public GameObject OthersOBJ;
	public UILabel tittleLable_1;
	public UILabel tittleLable_2;
	public UITexture currentMachine;
	public UITexture currentOven;
	/// <summary>
	/// Textures for the non-Oven kinds: element 0 is shown as the current machine and element 1 as
	/// the next one, and at max level both views use element 1.
	/// </summary>
	Texture2D[] currenttextures;

	/// <summary>
	/// Passed to the machine yes/no dialog: Oven 0, Sekigaisen 1, Shuturyoku 2, Ondo 3.
	/// </summary>
	int contentId;


	/// <summary>
	/// Slot chosen in OnBuySubItem; it stays set until OnBuyingReady marks and charges it.
	/// </summary>
	int id;

	public AnimatedButton animBtn;
	public TweenPosition bgTween;
	public GameObject bgOBJ;
	public TweenAlpha fadeAlpha;
	public TweenAlpha bgAlpha;
	/// <summary>
	/// Supplies textures, music names, the per-kind level fields and UnlockSubItems' saves. Coin
	/// spending and dialogs go through game instead.
	/// </summary>
	public GameManager manager;
	public UIButton[] addBtns;

	/// <summary>
	/// Set by Show and cleared by Hide, so OnPositioned and OnFaded know whether to finish opening
	/// or tear the panel down.
	/// </summary>
	bool isOpen;
	/// <summary>
	/// When true, OnFaded opens the sub-item tutorial popup once the panel has closed.
	/// </summary>
	bool isSubPopup;
	/// <summary>
	/// Set by the Yes handlers so OnBuyingReady knows whether to buy the next level or the sub-item
	/// at id.
	/// </summary>
	bool isMachine;

	/// <summary>
	/// Dims the active kind's level-up sprite to 0.28 alpha at max level and restores full alpha
	/// otherwise.
	/// </summary>
	void SetMachineBtn(bool isMax)
	{
		if (panelType == PanelType.Oven)
		{
			if (isMax)
			{
				levelUp_Sprite_Oven.alpha = 0.28f;
			}
			else
			{
				levelUp_Sprite_Oven.alpha = 1;
			}
		}
		else
		{
			if (isMax)
			{
				levelUp_Sprite.alpha = 0.28f;
			}
			else
			{
				levelUp_Sprite.alpha = 1;
			}
		}
	}

	/// <summary>
	/// Fills in the current and next images and the level label. Once levelNum passes 12, it
	/// disables the machine button and dims and hides the next image. For example, levelNum 12
	/// still shows "Lv12" with a buyable next level, while 13 shows the localized max text.
	/// </summary>
	void SetLevel()
	{
        if (panelType == PanelType.Oven)
        {
            if (levelNum <= 12)
            {
                this.machineBtn_oven.enabled = true;
                this.currentOven.mainTexture = this.manager.trayTextures[0];
                NextObjOven.mainTexture = this.manager.trayTextures[1];
                this.NextObjOven.alpha = 1;
                this.NextObjOven.enabled = true;
                this.tittleLavel_oven.text = "Lv" + levelNum.ToString();
                SetMachineBtn(false);
            }
            else
            {
                this.currentOven.mainTexture = this.manager.trayTextures[0];
				this.NextObjOven.mainTexture = this.manager.trayTextures[1];
                this.machineBtn_oven.enabled = false;
                this.NextObjOven.enabled = false;
                this.NextObjOven.alpha = 0.25f;
                this.tittleLavel_oven.text = Localization.Get("Text_NextLevel_Max");
                SetMachineBtn(true);
            }
        }
        else
        {
            if (levelNum <= 12)
            {
                this.machineBtn.enabled = true;
                this.currentMachine.mainTexture = this.currenttextures[0];
				NextObjMachine.mainTexture = this.currenttextures[1];
                this.NextObjMachine.enabled = true;
                this.NextObjMachine.alpha = 1;
                this.tittleLavel.text = "Lv" + levelNum.ToString();
                SetMachineBtn(false);
            }
            else
            {
                // At max there is no next machine, so the current view shows the final texture,
                // element 1.
                NextObjMachine.alpha = 0.25f;

				this.currentMachine.mainTexture = this.currenttextures[1];
				NextObjMachine.mainTexture = this.currenttextures[1];
                this.tittleLavel.text = Localization.Get("Text_NextLevel_Max");
                this.machineBtn.enabled = false;
                this.NextObjMachine.enabled = false;
                SetMachineBtn(true);
            }
        }
	}

	/// <summary>
	/// Each slot is in one of three states. Locked slots get a black sprite, the hatena marker and
	/// no button. Unlocked but unbought slots get an active button and a price tag. Bought slots
	/// get no button and the bought marker. SetActive is only called when an object's state
	/// actually changes.
	/// </summary>
	void SetSubItems()
	{
		for (int i = 0; i < this.subItems.Length; i++)
		{
			if (subItemUnlocked[i])
			{
				subItems[i].color = Color.white;
				if (subItemEnabled[i])
				{
					subItemButtons[i].enabled = false;

					if (priceTags[i].activeSelf)
					{
						NGUITools.SetActive(priceTags[i], false);
					}

					// For example, base "item_watt" and i = 3 give "item_watt_sub03", because D2
					// pads the index to two digits.
					this.subItems[i].spriteName = spriteNameBase + "_sub" + string.Format("{0:D2}", i);
                    Debug.Log("SetSub" + i + "" + subItems[i].spriteName);
					if (subItemsHatena[i].activeSelf)
					{
						NGUITools.SetActive(subItemsHatena[i], false);
					}
					if (!subItemsAlreadyBuyed[i].activeSelf)
					{
						NGUITools.SetActive(subItemsAlreadyBuyed[i], true);
					}

				}
				else
				{
					subItemButtons[i].enabled = true;

					if (!priceTags[i].activeSelf)
					{
						NGUITools.SetActive(priceTags[i], true);
					}

					this.subItems[i].spriteName = spriteNameBase + "_sub" + string.Format("{0:D2}", i);
					if (subItemsHatena[i].activeSelf)
					{
						NGUITools.SetActive(subItemsHatena[i], false);
					}
					if (subItemsAlreadyBuyed[i].activeSelf)
					{
						NGUITools.SetActive(subItemsAlreadyBuyed[i], false);
					}

				}
			}
			else
			{

				subItemButtons[i].enabled = false;

				if (priceTags[i].activeSelf)
				{
					NGUITools.SetActive(priceTags[i], false);
				}

				this.subItems[i].spriteName = spriteNameBase + "_sub" + string.Format("{0:D2}", i);
				subItems[i].color = Color.black;
				if (subItemsAlreadyBuyed[i].activeSelf)
				{
					NGUITools.SetActive(subItemsAlreadyBuyed[i], false);
				}
				if (!subItemsHatena[i].activeSelf)
				{
					NGUITools.SetActive(subItemsHatena[i], true);
				}
			}

		}

	}

	/// <summary>
	/// Shows the next-level price, or hides its tag at level 13 or above. For example, levelNum 1
	/// shows prices[0].
	/// </summary>
	void SetPrice()
	{
        Debug.Log("Shuturyoku SetPrice");

		if (panelType == PanelType.Oven)
		{
            Debug.Log("Shuturyoku SetPrice 1");
			if (levelNum >= 13)
			{
				NGUITools.SetActive(machiePriceTag_Oven, false);
			}
			else
			{
				this.machinePriceLabel_Oven.text = this.prices[levelNum - 1].ToString();
			}
		}
		else
		{
			if (levelNum >= 13)
			{
				NGUITools.SetActive(machiePriceTag, false);
			}
			else
			{
				NGUITools.SetActive(machiePriceTag, true);
				this.machinePriceLabel.text = this.prices[levelNum - 1].ToString();
			}
			// Non-Oven kinds also fill each sub-item label, so prices_subItem needs at least
			// priceLabel.Length entries.
			for (int i = 0; i < this.priceLabel.Length; i++)
			{
				this.priceLabel[i].text = this.prices_subItem[i].ToString();
			}
		}
	}

	/// <summary>
	/// Loads the current kind's prices, sprite base, image sizes and saved level and flags. It then
	/// refreshes the tweens, the level view, the sub-items and the prices in that order, because
	/// SetLevel and SetPrice depend on the levelNum and prices set here.
	/// </summary>
	void SetContents()
	{
        switch(panelType)
        {
            case PanelType.Oven:

                NGUITools.SetActive(OvenOBJ, true);
                NGUITools.SetActive(OthersOBJ, false);
                contentId = 0;
                prices = StringToIntArray(Localization.Get("Prices_Oven"));
                spriteNameBase = "item_oven";
                // This reads the same tag that OnBuyingReady writes after a machine purchase.
                levelNum = ES2.Load<int>(DataManager.filename + "?tag=" + "machinelevelOVEN");
                tittleLable_2.text = Localization.Get("Tittle_Ovenn");
                Debug.Log("Shuturyoku SetContents" + levelNum);
                break;

            case PanelType.Ondo:
				currenttextures = this.manager.tempraTextures;
                tittleLable_1.text = Localization.Get("Tittle_Ondo");
                NGUITools.SetActive(OvenOBJ, false);
                NGUITools.SetActive(OthersOBJ, true);
                prices = StringToIntArray(Localization.Get("Prices_Ondo"));
                prices_subItem = StringToIntArray(Localization.Get("Prices_Sub_Ondo"));
                spriteNameBase = "item_tempra";
                contentId = 3;
                NextObjMachine.width = 119;
                NextObjMachine.height = 83;
                currentMachine.width = 80;
                currentMachine.height = 58;
                // The subItemLocked tags hold true for unlocked slots, because UnlockSubItems
                // writes true into them to unlock a slot.
                subItemUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedONDO");
                subItemEnabled = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemEnabledONDO");
                levelNum = ES2.Load<int>(DataManager.filename + "?tag=" + "machinelevelONDO");
                break;

            case PanelType.Sekigaisen:


                currenttextures = this.manager.infraredTextures;
                tittleLable_1.text = Localization.Get("Tittle_Sekigaisen");
                NGUITools.SetActive(OvenOBJ, false);
                NGUITools.SetActive(OthersOBJ, true);
                prices = StringToIntArray(Localization.Get("Prices_Sekigaisen"));
                prices_subItem = StringToIntArray(Localization.Get("Prices_Sub_Sekigaisen"));
                spriteNameBase = "item_infrared";

                // Only this kind resizes the sub-item sprites.
                foreach(UISprite item in subItems){
                    item.width = 47;
                    item.height = 53;
                }
                contentId = 1;

                NextObjMachine.width = 119;
                NextObjMachine.height = 83;
                currentMachine.width = 80;
                currentMachine.height = 58;

                subItemUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedSEKIGAISEN");
                subItemEnabled = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemEnabledSEKIGAISEN");
                levelNum = ES2.Load<int>(DataManager.filename + "?tag=" + "machinelevelSEKIGAISEN");
                break;

            case PanelType.Shuturyoku:

                currenttextures = this.manager.wattTextures;
                tittleLable_1.text = Localization.Get("Tittle_Shuturyoku");
                NGUITools.SetActive(OvenOBJ, false);
                NGUITools.SetActive(OthersOBJ, true);
                prices = StringToIntArray(Localization.Get("Prices_Shuturyoku"));
                prices_subItem = StringToIntArray(Localization.Get("Prices_Sub_Shuturyoku"));
                spriteNameBase = "item_watt";

                NextObjMachine.width = 119;
                NextObjMachine.height = 94;
                contentId = 2;
                currentMachine.width = 80;
                currentMachine.height = 69;

                subItemUnlocked = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedSHUTURYOKU");
                subItemEnabled = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemEnabledSHUTURYOKU");
                levelNum = ES2.Load<int>(DataManager.filename + "?tag=" + "machinelevelSHUTURYOKU");
                break;
        }

        string result;
        result = "subItemUnlocked:";
        foreach(bool b in subItemUnlocked){
            result += " " + b;
        }

        Debug.Log(result);

        result = "subItemEnabled;";
        foreach(bool b in subItemEnabled){
            result += " " + b;
        }
        Debug.Log(result);

		this.SetTweens();
		this.SetLevel();

        Debug.Log("Shuturyoku SetContents 5");

        if(panelType != PanelType.Oven){
            SetSubItems();
        }
		this.SetPrice();

        Debug.Log("Shuturyoku SetContents 6");
	}

	/// <summary>
	/// Sets where the background slides to when opening: -76.3 for Oven and -33.89 for the other
	/// kinds. animBtn goes to the same position for every kind.
	/// </summary>
	void SetTweens()
	{
        switch(panelType)
        {
            case PanelType.Oven:
                bgTween.to = new Vector3(0f, -76.3f, 0f);
                animBtn.gameObject.transform.localPosition = new Vector3(-28.5f, -125.08f, 0f);
                break;
            case PanelType.Ondo:
                bgTween.to = new Vector3(0f, -33.89f, 0f);
                animBtn.gameObject.transform.localPosition = new Vector3(-28.5f, -125.08f, 0f);
                break;
            case PanelType.Sekigaisen:
                bgTween.to = new Vector3(0f, -33.89f, 0f);
                animBtn.gameObject.transform.localPosition = new Vector3(-28.5f, -125.08f, 0f);
                break;
            case PanelType.Shuturyoku:
                bgTween.to = new Vector3(0f, -33.89f, 0f);
                animBtn.gameObject.transform.localPosition = new Vector3(-28.5f, -125.08f, 0f);
                break;
        }
	}

	public int[] StringToIntArray(string text)
	{
		return PSGameUtils.StringToIntArray(text);
	}

	/// <summary>
	/// Returns at once if the panel is already active, so repeated calls neither reload the data
	/// nor replay the tweens. Otherwise it disables the coin buttons, activates the panel, loads
	/// its contents and plays the opening tweens forward.
	/// </summary>
	public void Show(PanelType type)
	{
		if (this.gameObject.activeSelf)
		{
			return;
		}
		AudioController.PlayMusic(manager.snsMusicName);
		panelType = type;
		HideCoinButtons(false);
		NGUITools.SetActive(gameObject, true);
		this.SetContents();
		isOpen = true;
		NGUITools.SetActive(bgOBJ, true);
		bgTween.PlayForward();
		NGUITools.SetActive(fadeAlpha.gameObject, true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();

	}

	/// <summary>
	/// While closing, it resets the background to the origin, deactivates it and sets bgAlpha back
	/// to 0.2 for the next open. While open, it shows animBtn instead.
	/// </summary>
	public void OnPositioned()
	{
		if (!isOpen)
		{
			bgOBJ.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(bgOBJ, false);
			bgAlpha.alpha = 0.2f;
		}
		else
		{
            Debug.Log("nPositioned");
			animBtn.Show();
		}
	}

	/// <summary>
	/// Sets each addBtns entry's enabled flag to isShow, so passing false disables them while the
	/// panel is up.
	/// </summary>
	void HideCoinButtons(bool isShow)
	{
		for (int i = 0; i < addBtns.Length; i++)
		{
			addBtns[i].enabled = isShow;
		}
	}

	/// <summary>
	/// Acts only after a hide. It zeroes the fade sprite's alpha, deactivates the fade object and
	/// the panel, re-enables addBtns, and opens the tutor_Sub popup if Hide was given true.
	/// </summary>
	public void OnFaded()
	{
		if (!isOpen)
		{
			fadeAlpha.gameObject.GetComponent<UISprite>().alpha = 0f;
			NGUITools.SetActive(fadeAlpha.gameObject, false);
			NGUITools.SetActive(gameObject, false);
			HideCoinButtons(true);


			if (isSubPopup)
			{
                UnityEngine.Debug.LogError("First Sub ShowPopup");
                manager.menu.ShowPopUp(PopUpType.tutor_Sub, 0);
			}


		}
	}

	/// <summary>
	/// Behaves like Hide(false). Music switches back to the bake track if timeManager reports
	/// baking and to the collect track otherwise.
	/// </summary>
	public void HideNormal()
	{
		isSubPopup = false;


		AudioController.Play("btn_Positive");


		if (manager.timeManager.isBaking)
		{
			AudioController.PlayMusic(manager.bakeMusicName);
		}
		else
		{
			AudioController.PlayMusic(manager.collectMusicName);
		}
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		bgTween.PlayReverse();
		animBtn.Hide();
	}

	/// <summary>
	/// Stores isSubPopup for OnFaded, then starts the same reverse tweens as HideNormal.
	/// </summary>
	public void Hide(bool isSubPopup)
	{

		this.isSubPopup = isSubPopup;


		AudioController.Play("btn_Positive");


		if (manager.timeManager.isBaking)
		{
			AudioController.PlayMusic(manager.bakeMusicName);
		}
		else
		{
			AudioController.PlayMusic(manager.collectMusicName);
		}
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		bgTween.PlayReverse();
		animBtn.Hide();
	}

	/// <summary>
	/// A false result only shows the loading-error popup and changes nothing.
	/// </summary>
	public void OnBuyingReady(bool isReady)
	{
        Debug.Log("OnBuyingReady" + isReady);

		if (isReady)
		{
			if (isMachine)
			{
				// The price is read before levelNum is incremented. For example, at level 3 the
				// purchase charges prices[2] and leaves the machine at level 4.
				game.data.SaveLocal(game.totalCoins - prices[levelNum - 1], "?tag=totalCoins", true);
				game.MinusCoin(prices[levelNum - 1]);

				levelNum++;
				switch(panelType)
				{
				case PanelType.Ondo:
						manager.levelOndo = levelNum;
						game.data.SaveLocal(levelNum, "?tag=" + "machinelevelONDO", true);
						break;

                    case PanelType.Oven:
                        manager.levelOven = levelNum;
						// Runs after the increment, so UnlockSubItems sees the new oven level.
						UnlockSubItems(this.levelNum);
						game.data.SaveLocal(levelNum, "?tag=" + "machinelevelOVEN", true);
					break;
				case PanelType.Sekigaisen:
						manager.levelSekigaisen = levelNum; 

						game.data.SaveLocal(levelNum, "?tag=" + "machinelevelSEKIGAISEN", true);

					break;
				 case PanelType.Shuturyoku:
                        Debug.Log("Buyed Shuturyoku");
						manager.levelShuturyoku = levelNum; 

						game.data.SaveLocal(levelNum, "?tag=" + "machinelevelSHUTURYOKU", true);

					break;
			}

				// SetContents reads the level back from the save tag, so it depends on the
				// SaveLocal above having stored it.
				this.SetContents();

				manager.UpdateMachineSprite();

			}
			else
			{

				// Oven never reaches this branch, because OnBuySubItem returns early for Oven.
				this.subItemEnabled[id] = true;
				switch(panelType)
				{
                    case PanelType.Ondo:
                        game.data.SaveLocal(subItemEnabled, "?tag=" + "subItemEnabledONDO", false);
                        break;

                     case PanelType.Sekigaisen:
                        manager.levelSekigaisen = levelNum;
                        game.data.SaveLocal(subItemEnabled, "?tag=" + "subItemEnabledSEKIGAISEN", true);

						break;
                     case PanelType.Shuturyoku:
                        game.data.SaveLocal(subItemEnabled, "?tag=" + "subItemEnabledSHUTURYOKU", false);

                        break;
				}

                
                SetSubItems();
                
                game.data.SaveLocal(game.totalCoins - prices_subItem[id], "?tag=totalCoins", true);
                game.MinusCoin(prices_subItem[id]);
			}
			// The first purchase of either kind sets isBuyedSub and closes with the sub-item
			// tutorial. Later purchases close normally.
			if (ES2.Load<bool>(DataManager.filename + "?tag=" + "isBuyedSub") == false)
			{
				ES2.Save(true, DataManager.filename + "?tag=" + "isBuyedSub");
				this.Hide(true);
			}
			else
			{
				this.Hide(false);
			}
		}
		else
		{
			game.menu.ShowPopUp(PopUpType.info_errorLoadingData, 0);
		}
	}

	/// <summary>
	/// Reads levelNum rather than its argument. Only levels 2, 6, 10 and 13 unlock anything. Each
	/// of those levels sets three slots true in the saved unlock arrays of all three other kinds
	/// and writes the arrays back.
	/// </summary>
	void UnlockSubItems(int ovenLevel)
	{
		if (levelNum == 2 ||
			levelNum == 6 ||
			levelNum == 10 ||
			levelNum == 13)
		{

		}
		else
		{
			return;
		}

		bool[] subItemONDO =  ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedONDO"); 
		bool[] subItemSEKIGAISEN = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedSEKIGAISEN");
		bool[] subItemSHUTURYOKU = ES2.LoadArray<bool>(DataManager.filename + "?tag=" + "subItemLockedSHUTURYOKU");

		int[] unlockInt = { 0, 4, 8 };

		// The slots follow the pattern k, k + 4, k + 8, where k counts the unlock step. For
		// example, level 6 is the second step and unlocks slots 1, 5 and 9. Level 13 reaches slot
		// 11, so each saved array needs at least 12 entries.
		if (levelNum == 2)
		{
			unlockInt = new int[] { 0, 4, 8 };
		}
		else if (levelNum == 6)
		{
			unlockInt = new int[] { 1, 5, 9 };

		}
		else if (levelNum == 10)
		{
			unlockInt = new int[] { 2, 6, 10 };

		}
		else if (levelNum == 13)
		{
			unlockInt = new int[] { 3, 7, 11 };

		}

		subItemONDO[unlockInt[0]] = true;
		subItemONDO[unlockInt[1]] = true;
		subItemONDO[unlockInt[2]] = true;
		subItemSEKIGAISEN[unlockInt[0]] = true;
		subItemSEKIGAISEN[unlockInt[1]] = true;
		subItemSEKIGAISEN[unlockInt[2]] = true;
		subItemSHUTURYOKU[unlockInt[0]] = true;
		subItemSHUTURYOKU[unlockInt[1]] = true;
		subItemSHUTURYOKU[unlockInt[2]] = true;

        manager.data.SaveLocal(subItemONDO, "?tag=" + "subItemLockedONDO", false);
        manager.data.SaveLocal(subItemSEKIGAISEN, "?tag=" + "subItemLockedSEKIGAISEN", false);
        manager.data.SaveLocal(subItemSHUTURYOKU, "?tag=" + "subItemLockedSHUTURYOKU", true);
	}

	/// <summary>
	/// Marks the pending request as a sub-item purchase before sending it.
	/// </summary>
	public void OnBuySubItmeYes()
	{
		isMachine = false;
		game.BuyingRequest(BuyingRequestId.item);
	}

	/// <summary>
	/// Marks the pending request as a level purchase before sending it.
	/// </summary>
	public void OnBuyMachineYes()
	{
		isMachine = true;
		game.BuyingRequest(BuyingRequestId.item);
	}

	/// <summary>
	/// name holds the slot index as text, and int.Parse throws if it is not a number. id is stored
	/// before the checks, so it is overwritten even when the request stops here. Locked or already
	/// bought slots are ignored. The coin check uses greater-than, so a price equal to totalCoins
	/// still opens the dialog.
	/// </summary>
	public void OnBuySubItem(string name)
	{
        if(panelType == PanelType.Oven)
        {
            Debug.Log("OnBuySubItem oven return");
            return;
        }

		id = int.Parse(name);
		if (!subItemUnlocked[id] ||
			subItemEnabled[id])
		{
            Debug.Log("OnBuySubItem alreadyBuyed return");
			return;
		}
		if (this.prices_subItem[id] > this.game.totalCoins)
		{
			game.menu.ShowPopUp(PopUpType.info_noCoin, 0);
			return;
		}
		game.menu.ShowYesNo(YesNoType.buyItem, spriteNameBase + "_sub" + string.Format("{0:D2}", id), this.prices_subItem[id].ToString());

	}

	/// <summary>
	/// Does nothing at level 13 or above. Otherwise, if prices[levelNum - 1] is more than
	/// totalCoins it shows the no-coin popup; if not, it opens the dialog with the next-level
	/// texture, the price and contentId.
	/// </summary>
	public void OnBuyMachine()
	{
        Debug.Log("OnBuyMachine 1");
		if (this.levelNum >= 13)
		{
			return;
		}

        Debug.Log("OnBuyMachine 2");
		if (this.prices[this.levelNum - 1] > this.game.totalCoins)
		{
            Debug.Log("OnBuyMachine 3");
			game.menu.ShowPopUp(PopUpType.info_noCoin, 0);
			return;
		}

        Debug.Log("OnBuyMachine 4");

        if (panelType == PanelType.Oven)
        {
            Debug.Log("OnBuyMachine Oven");
            game.menu.ShowYesNo(YesNoType.buyMachine, NextObjOven.mainTexture, this.prices[this.levelNum - 1].ToString(), contentId);
        }
        else
        {
            Debug.Log("OnBuyMachine Machine");
            game.menu.ShowYesNo(YesNoType.buyMachine, NextObjMachine.mainTexture, this.prices[this.levelNum - 1].ToString(), contentId);
        }
     
	}
}
