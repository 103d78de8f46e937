// The engine's part: the game's two scenes, built the way the Unity editor would have serialised
// them. Each manager is one object named after its type; every other public field left empty gets
// a child object named after the field (art: a blank placeholder), arrays sized and named as the
// scripts parse them, and the tween, centre and popup-list callbacks the scripts name are wired.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register hands the engine one builder per scene. Each builder calls Build, then links what the
/// generic passes cannot know. Build resets singles and built, so they reach only the current
/// scene's components.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Build makes one object per type here, in this order. Any field elsewhere typed as one of
	/// these gets that same instance from Make rather than a new child.
	/// </summary>
	private static readonly Type[] mainManagers =
	{
		typeof(GameManager), typeof(DataManager), typeof(TimeManager), typeof(BreadManager), typeof(KaishuTrigger),
		typeof(PopUpMenu), typeof(PopUpLoad), typeof(TotorPanel), typeof(TweetPanel), typeof(TweetPost),
		typeof(ShowRareManager), typeof(ShuturyokuPanel), typeof(CollectionMenu), typeof(ScrollPageManager), typeof(BuyCoin),
		typeof(DoubleUp), typeof(DiceManager), typeof(BakeAnime), typeof(MyDragDropItem), typeof(Prime31.TwitterEventListener),
		typeof(Prime31.TapjoyEventListener), typeof(SDKTest), typeof(EndingEffect), typeof(ShakeCam), typeof(KeepRotate),
		typeof(ScreenShot),
	};

	/// <summary>Fields (and array elements) whose objects start hidden until the game shows them.</summary>
	private static readonly HashSet<string> hidden = new HashSet<string>
	{
		"PopUpMenu", "PopUpLoad", "TotorPanel", "TweetPanel", "TweetPost", "ShowRareManager", "ShuturyokuPanel",
		"CollectionMenu", "DoubleUp", "DiceManager", "EndingEffect", "gotRare", "missed", "doneEffect", "rareBread",
		"coinPage", "rubyPage", "sliderOBJ", "camera", "kijis", "bgOBJ", "fadeAlpha", "btns", "prevButton", "vis", "nextTexture",
		"startLabel",
	};

	/// <summary>
	/// Keyed by field name alone, whatever type owns the field. A missing name leaves TryGetValue's
	/// default of 0, so the array is empty though its holder is still made; "kijis" gives 20
	/// elements named "0" to "19".
	/// </summary>
	private static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		{ "machineSprite", 4 }, { "trayTextures", 2 }, { "tempraTextures", 2 }, { "wattTextures", 2 }, { "infraredTextures", 2 },
		{ "subItems", 12 }, { "subItemButtons", 12 }, { "subItemsAlreadyBuyed", 12 }, { "priceTags", 12 }, { "subItemsHatena", 12 },
		{ "priceLabel", 12 }, { "hanabi", 3 }, { "starSprites", 5 }, { "pageIndicator", 8 }, { "btns", 4 }, { "kijis", 20 },
		{ "breads", 20 }, { "tweens", 1 },
	};

	/// <summary>Values set in the editor's inspector.</summary>
	private static readonly Dictionary<string, object> settings = new Dictionary<string, object>
	{
		{ "GameManager.bakeMusicName", "bakeBGM" }, { "GameManager.shopMusicName", "shopBGM" },
		{ "GameManager.collectMusicName", "collectBGM" }, { "GameManager.snsMusicName", "snsBGM" },
		{ "GameManager.menuBtnYesName", "btn_Positive" },
		{ "GameManager.breadNames_normal", new[] { "Plain bread", "Roll", "Bagel" } },
		{ "GameManager.itemIds", new[] { "ruby_1", "ruby_8", "ruby_15", "ruby_30", "ruby_70" } },
		{ "GameManager.coinCountingColor", new Color(1f, 0.8f, 0f) }, { "GameManager.coinDefaultColor", Color.white },
		{ "TotorPanel.locKeys", new[] { "Tutor_0", "Tutor_1", "Tutor_2", "Tutor_3" } },
		{ "ScrollPageManager.menuName", ScrollMenu.COLLECTION },
		{ "ScrollPageManager.pageNames", new[] { "Page1", "Page2", "Page3", "Page4", "Page5", "Page6", "Page7", "Page8" } },
		{ "ScrollPageManager.indicator_indicate", "indicator_on" }, { "ScrollPageManager.indicator_normal", "indicator_off" },
		{ "Loading.loadingScene", "Main" },
	};

	/// <summary>Tween callbacks: owner type ("*" any), tween field, method called on the owner.</summary>
	private static readonly string[,] callbacks =
	{
		{ "*", "bgTween", "OnPositioned" }, { "*", "fadeAlpha", "OnFaded" }, { "BakeAnime", "ts", "OnScaled" },
		{ "TweetPost", "tp", "OnPositioned" }, { "TweetPost", "counter", "OnCounted" }, { "Loading", "alpha2", "OnTweened" },
		{ "GameManager", "fadeTween", "OnCameraFaded" }, { "GameManager", "tsRare", "OnScaledRare" },
		{ "ShowRareManager", "breadScale", "TweenLabels" }, { "ShowRareManager", "breadScaleReal", "ScaledBreadReal" },
		{ "ShowRareManager", "breadPosition", "SetStar" }, { "ShowRareManager", "countAlpha", "ShakeCamera" },
		{ "ShowRareManager", "countAlpha", "OnHanabiShowed" },
	};

	private static Dictionary<Type, Component> singles;
	/// <summary>
	/// Every manager and every component Make creates, in creation order, so Wire reaches nested
	/// tween owners too.
	/// </summary>
	private static List<Component> built;

	public static void Register()
	{
		Engine.AddScene("Title", BuildTitle);
		Engine.AddScene("Main", BuildMain);
	}

	private static void BuildTitle()
	{
		Build(new[] { typeof(Loading) });
		// The title's opening plays for a second, then its animation event shows the start label.
		((Loading)singles[typeof(Loading)]).Invoke("EnableBtn", 1f);
	}

	private static void BuildMain()
	{
		// After Build every manager's empty fields hold objects, so the lines below can reach
		// children such as scroll.center.
		Build(mainManagers);
		Component game = singles[typeof(GameManager)];
		Component collection = singles[typeof(CollectionMenu)];
		ScrollPageManager scroll = (ScrollPageManager)singles[typeof(ScrollPageManager)];
		// CollectionMenu starts hidden, so under it the scroll and its pages stay out of the shown
		// hierarchy until the collection is shown.
		scroll.transform.parent = collection.transform;

		// The collection's 8 pages of 6 characters under the centring grid: items named 1 to 48, each
		// tapped through its detector.
		scroll.centerOn = scroll.center;
		scroll.center.onFinished = scroll.SetCurrentPage;
		// Replaces the empty array Fill gave this field, since "pageTranses" has no entry in
		// sizes.
		scroll.pageTranses = new Transform[8];
		((CollectionMenu)collection).pageContent = new ContentAsigner[8];
		for (int page = 0; page < 8; page++)
		{
			GameObject pageObj = Child(scroll.center.gameObject, scroll.pageNames[page]);
			ContentAsigner content = pageObj.AddComponent<ContentAsigner>();
			content.tittleLabels = new UILabel[6];
			content.charaSprites = new UISprite[6];
			for (int slot = 0; slot < 6; slot++)
			{
				// Page 2, slot 3 gives id 15, the object "16" and the sprite "chara15"; page 0,
				// slot 3 gives "4" and "chara03" through the two-digit format.
				int id = page * 6 + slot;
				GameObject item = Child(pageObj, (id + 1).ToString());
				item.AddComponent<ScrollItemTapDetector>();
				// Commands refuses drag and release on an object without an enabled collider, so
				// each item needs one.
				item.AddComponent<Collider>();
				content.tittleLabels[slot] = item.AddComponent<UILabel>();
				content.charaSprites[slot] = item.AddComponent<UISprite>();
				content.charaSprites[slot].spriteName = "chara" + id.ToString("D2");
			}
			scroll.pageTranses[page] = pageObj.transform;
			((CollectionMenu)collection).pageContent[page] = content;
		}

		// The shop's packs: coins by amount with their price in rubies, rubies by amount.
		BuyCoin shop = (BuyCoin)singles[typeof(BuyCoin)];
		// Each row is a coin amount and its ruby price as label text; the second makes a child
		// "5000" whose kakaku label reads "45".
		string[,] packs = { { "1000", "10" }, { "5000", "45" }, { "10000", "85" }, { "15000", "120" } };
		for (int i = 0; i < packs.GetLength(0); i++)
		{
			Pack(shop, shop.coinPage, packs[i, 0], packs[i, 1]);
		}
		// These amounts match BuyCoin's rubyPacks; ruby packs have no ruby price, so their label
		// is left empty.
		foreach (string rubies in new[] { "1", "8", "15", "30", "70" })
		{
			Pack(shop, shop.rubyPage, rubies, string.Empty);
		}

		// The machine panel's two layouts, which it shows one at a time: the oven's parts and the other machines' parts.
		ShuturyokuPanel panel = (ShuturyokuPanel)singles[typeof(ShuturyokuPanel)];
		foreach (string part in new[] { "tittleLavel_oven", "machineBtn_oven", "levelUp_Sprite_Oven", "NextObjOven", "machiePriceTag_Oven", "currentOven", "tittleLable_2" })
		{
			// Fill already made these children under the panel, named after its fields; moving
			// them under OvenOBJ lets the panel show or hide the oven layout as one object.
			GameObject.Find("ShuturyokuPanel/" + part).transform.parent = panel.OvenOBJ.transform;
		}
		foreach (string part in new[] { "tittleLavel", "subItems", "subItemButtons", "subItemsAlreadyBuyed", "priceTags", "subItemsHatena", "machineBtn", "levelUp_Sprite", "NextObjMachine", "machiePriceTag", "tittleLable_1", "currentMachine" })
		{
			GameObject.Find("ShuturyokuPanel/" + part).transform.parent = panel.OthersOBJ.transform;
		}
		Under(panel.machiePriceTag_Oven, panel.machinePriceLabel_Oven);
		Under(panel.machiePriceTag, panel.machinePriceLabel);
		// Runs over priceLabel's length, so priceTags must be at least as long; both are 12 from
		// sizes.
		for (int i = 0; i < panel.priceLabel.Length; i++)
		{
			Under(panel.priceTags[i], panel.priceLabel[i]);
		}

		// What each popup shows sits under the holder that PopUpMenu shows for it; its yes and no
		// buttons are wired to its answers.
		PopUpMenu popup = (PopUpMenu)singles[typeof(PopUpMenu)];
		// Every OBJ_ holder starts inactive (see Make), so these parts stay hidden until their
		// holder is activated.
		Under(popup.OBJ_BuyCoin, popup.coinRubySprite, popup.coinRubyLabel_messgae, popup.coinRubyLable_Num);
		Under(popup.OBJ_BuyItem, popup.itemSprite, popup.itemKakaku, popup.itemKoukaLable);
		Under(popup.OBJ_Chara, popup.nameLabel, popup.discLabel, popup.discSprite);
		Under(popup.OBJ_Info, popup.info_tittle, popup.info_message);
		popup.animBtnYes.GetComponent<UIButton>().onClick.Add(new EventDelegate(popup, "OnYes"));
		popup.animBtnNo.GetComponent<UIButton>().onClick.Add(new EventDelegate(popup, "OnNo"));

		GameManager manager = (GameManager)game;
		Under(manager.rareBread, manager.rareSprite);
		Under(manager.timeManager.sliderOBJ, manager.timeManager.timeLft);
		panel.addBtns = new[] { manager.plusCoinBtn, manager.plusRubyBtn };
		manager.debugPop.onChange.Add(new EventDelegate(manager, "OnSelectionChange"));
		TweetPanel tweet = (TweetPanel)singles[typeof(TweetPanel)];
		tweet.input.onSubmit.Add(new EventDelegate(tweet, "OnEnter"));
		singles[typeof(MyDragDropItem)].gameObject.AddComponent<Collider>();
	}

	private static void Under(GameObject holder, params Component[] parts)
	{
		foreach (Component part in parts)
		{
			part.transform.parent = holder.transform;
		}
	}

	/// <summary>
	/// The button object takes the amount as its name, with a kakaku label child holding the price
	/// text.
	/// </summary>
	private static void Pack(BuyCoin shop, GameObject page, string amount, string price)
	{
		AutoButton_Coin button = Child(page, amount).AddComponent<AutoButton_Coin>();
		button.buyCoin = shop;
		button.kakaku = Child(button.gameObject, "kakaku").AddComponent<UILabel>();
		button.kakaku.text = price;
	}

	/// <summary>
	/// Every manager exists before any Fill, so references between managers resolve through
	/// singles; Wire runs after all filling, so tween fields are set by then.
	/// </summary>
	private static void Build(Type[] managers)
	{
		singles = new Dictionary<Type, Component>();
		built = new List<Component>();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		foreach (Type type in managers)
		{
			Component c = new GameObject(type.Name).AddComponent(type);
			singles[type] = c;
			built.Add(c);
			if (hidden.Contains(type.Name))
			{
				c.gameObject.SetActive(false);
			}
		}
		foreach (Type type in managers)
		{
			Fill(singles[type]);
		}
		// Only now does built hold every component that the Fill passes created.
		foreach (Component c in built)
		{
			Wire(c);
		}
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A settings entry under "Type.field" wins even over a value already set; otherwise only null
	/// fields are filled, and value types such as DropBread's defaultPos are left alone.
	/// BreadManager.breads, for example, becomes 20 DropBreads under a "breads" holder, each with
	/// trigger set to the scene's KaishuTrigger and sprite a new child "sprite".
	/// </summary>
	private static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object setting;
			if (settings.TryGetValue(c.GetType().Name + "." + f.Name, out setting))
			{
				f.SetValue(c, setting);
				continue;
			}
			Type t = f.FieldType;
			// Arrays of strings, numbers or flags without a setting end up empty, so loops over
			// them see zero entries.
			if (t.IsArray && !Creatable(t.GetElementType()) && f.GetValue(c) == null)
			{
				// Unity serialises a public array as empty, never null.
				f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			}
			else if (t.IsArray && f.GetValue(c) == null)
			{
				int size;
				sizes.TryGetValue(f.Name, out size);
				GameObject holder = Child(c.gameObject, f.Name);
				Array array = Array.CreateInstance(t.GetElementType(), size);
				for (int i = 0; i < size; i++)
				{
					// Elements are named by index, but hidden is checked by the array's field
					// name, so either all of its elements start hidden or none do.
					array.SetValue(Make(t.GetElementType(), holder, i.ToString(), f.Name), i);
				}
				f.SetValue(c, array);
			}
			else if (Creatable(t) && f.GetValue(c) == null)
			{
				f.SetValue(c, Make(t, c.gameObject, f.Name, f.Name));
			}
		}
	}

	private static bool Creatable(Type t)
	{
		return t == typeof(GameObject) || t == typeof(Texture2D) || t == typeof(Material) || typeof(Component).IsAssignableFrom(t);
	}

	/// <summary>
	/// name becomes the new object's name, while field drives hidden, the sprite name and the asset
	/// name; for an array element name is the index and field the array's name.
	/// </summary>
	private static object Make(Type t, GameObject parent, string name, string field)
	{
		if (t == typeof(Texture2D))
		{
			return new Texture2D(2, 2) { name = field };
		}
		if (t == typeof(Material))
		{
			return new Material { name = field };
		}
		Component single;
		// A field typed as a manager gets the scene's instance, never a second copy.
		if (singles.TryGetValue(t, out single))
		{
			return single;
		}
		GameObject go = Child(parent, name);
		if (hidden.Contains(field))
		{
			go.SetActive(false);
		}
		// The sprite takes the field's name: a GameObject field "bakeBtn" gets the sprite
		// "bakeBtn".
		if (t == typeof(GameObject) || t == typeof(UIButton) || t == typeof(AnimatedButton))
		{
			go.AddComponent<UISprite>().spriteName = field;
		}
		// An animated button always starts inactive, whatever hidden says, and still gets its own
		// component below.
		if (t == typeof(AnimatedButton))
		{
			go.AddComponent<UIButton>();
			go.AddComponent<Animation>();
			go.SetActive(false);
		}
		if (t == typeof(GameObject))
		{
			// Objects for fields starting with "OBJ_", such as OBJ_Info, start inactive.
			if (field.StartsWith("OBJ_"))
			{
				go.SetActive(false);
			}
			return go;
		}
		if (t == typeof(Transform))
		{
			return go.transform;
		}
		Component c = go.AddComponent(t);
		if (c is TweenAlpha)
		{
			go.AddComponent<UISprite>();
		}
		if (c is UITweener)
		{
			((UITweener)c).enabled = false;
		}
		// Recorded for Wire, then filled in turn, so nested objects get their own fields made at
		// any depth.
		built.Add(c);
		Fill(c);
		return c;
	}

	/// <summary>Adds the tween callbacks named for this object's fields.</summary>
	private static void Wire(Component owner)
	{
		// Rows are checked in order, so one field can get several callbacks; ShowRareManager's
		// countAlpha gets ShakeCamera and then OnHanabiShowed.
		for (int i = 0; i < callbacks.GetLength(0); i++)
		{
			if (callbacks[i, 0] != "*" && callbacks[i, 0] != owner.GetType().Name)
			{
				continue;
			}
			// A missing field, or one that holds no tween, gives null and the row is skipped.
			FieldInfo f = owner.GetType().GetField(callbacks[i, 1]);
			UITweener tween = f == null ? null : f.GetValue(owner) as UITweener;
			if (tween != null)
			{
				tween.onFinished.Add(new EventDelegate((MonoBehaviour)owner, callbacks[i, 2]));
			}
		}
	}
}
