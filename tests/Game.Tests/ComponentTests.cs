/*
 * Tests of single components outside the full bake flow. They cover the debug menu entries and the
 * quick bake, the load popup's two error texts, and numbered screenshots. They also cover
 * DataConverter, the render queue offsets and the corner pinning of bord, plus small helpers
 * checked one by one. Several tests build bare GameObjects by hand and step the engine a frame so
 * the components run their start code.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// The entry is chosen by its exact menu text.
	/// </summary>
	private static void Pick(string item)
	{
		Do("pick GameManager/debugPop " + item);
	}

	[Fact]
	public void TheDebugMenuUnlocksDrawsAndPays()
	{
		Launch();
		Pick("次のレアを出現したことに");
		// Unlocking the first character gives 1 of 48, which rounds to 2%.
		Assert.True(Saved<bool[]>("charaUnlocked")[0]);
		Assert.Equal("2%", Game.collectionpercentLabel.text);

		Pick("サブアイテム開放（出力)");
		Assert.True(Saved<bool[]>("subItemEnabledSHUTURYOKU")[0]);
		Pick("サブアイテム開放（温度)");
		Assert.True(Saved<bool[]>("subItemLockedONDO")[1]);
		Pick("サブアイテム開放（赤外線)");
		Assert.True(Saved<bool[]>("subItemEnabledSEKIGAISEN")[0]);

		Pick("全コンプ");
		Assert.DoesNotContain(false, Saved<bool[]>("charaUnlocked"));
		Assert.Equal("100%", Get<CollectionMenu>().percentLabel.text);

		// This entry only writes its result to the log; no bread is set active.
		Pick("擬似抽選");
		Assert.Contains("ChusenGiji rares:", log.ToString());
		Assert.DoesNotContain(true, Saved<bool[]>("data_isActive"));

		Pick("レア出現");
		Assert.True(Shown("ShowRareManager"));
		Assert.Equal("Bread_Mosaic/bread_fail02", Get<ShowRareManager>().breadSprite.mainTexture.name);

		// The purchase entry sets the coin total to 5000, in the save and on the GameManager
		// alike.
		Pick("コイン購入");
		Assert.Equal(5000, Saved<int>("totalCoins"));
		Assert.Equal(5000, Game.totalCoins);
	}

	[Fact]
	public void QuickBakesTakeTwoSecondsAndCanBeAllRare()
	{
		Launch();
		// The all-rare quick bake activates four breads, all of them rare, with a saved baking
		// time of 2 s.
		QuickBake(true);
		bool[] isActive = Saved<bool[]>("data_isActive");
		Assert.Equal(4, isActive.Count(a => a));
		Assert.Equal(isActive, Saved<bool[]>("data_isRare"));
		Assert.Equal(2f, Saved<float>("bakingTime"));
	}

	[Theory]
	[InlineData(true, "No network", "Please check your connection.")]
	[InlineData(false, "Login failed", "Please try again.")]
	public void TheLoadPopupShowsItsErrorAndCloses(bool isNetworkError, string title, string message)
	{
		Launch();
		PopUpLoad popup = Get<PopUpLoad>();
		// The flag picks the error title and message. Each 1.1 s run lets the popup finish
		// opening, and then closing.
		popup.ShowPopUp(isNetworkError);
		Run(1.1f);
		Assert.Equal(title, popup.tittleLabel.text);
		Assert.Equal(message, popup.messageLabel.text);

		Do("send PopUpLoad Hide");
		Run(1.1f);
		Assert.False(Shown("PopUpLoad"));
	}

	[Fact]
	public void KeyKSavesNumberedScreenshots()
	{
		Launch();
		// Two presses give screenshots numbered 0 and 1. The 0.1 s run lets both files be written.
		Do("key k");
		Do("key k");
		Run(0.1f);

		byte[] png = File.ReadAllBytes(Path.Combine(dir, "testscreen-1.png"));
		// These are the first four bytes of the PNG file signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
		Assert.True(File.Exists(Path.Combine(dir, "testscreen-0.png")));
	}

	[Fact]
	public void DataConverterTurnsFlagsToDigitsAndBack()
	{
		Assert.Equal("101", DataConverter.BoolArrayToString(new[] { true, false, true }));
		// The 'x' is read as false, like '0'.
		Assert.Equal(new[] { true, false, false }, DataConverter.StringToBoolArray("10x"));
	}

	[Theory]
	[InlineData(RenderQueueModifier.RenderType.FRONT, 3001)]
	[InlineData(RenderQueueModifier.RenderType.BACK, 2999)]
	public void RenderQueueModifierDrawsJustInFrontOrBehindTheWidget(RenderQueueModifier.RenderType type, int queue)
	{
		// FRONT ends one above 3000 and BACK one below it, on a renderer in a child object, after
		// a single frame.
		GameObject go = new GameObject("effect");
		RenderQueueModifier modifier = go.AddComponent<RenderQueueModifier>();
		modifier.m_type = type;
		modifier.m_target = new GameObject("widget").AddComponent<UISprite>();
		GameObject child = new GameObject("particles");
		child.transform.parent = go.transform;
		Renderer renderer = child.AddComponent<Renderer>();
		Engine.Frame();

		Assert.Equal(queue, renderer.material.renderQueue);
	}

	[Theory]
	[InlineData(1, -1f)]
	[InlineData(2, 1f)]
	public void BordPinsItselfToTheCamerasBottomCorners(int type, float side)
	{
		// The camera is tagged MainCamera. After one frame, type 1 ends left of centre and type 2
		// right of it, both below centre at z 8.
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		bord pinned = new GameObject("bord").AddComponent<bord>();
		pinned.type = type;
		Engine.Frame();

		Vector3 p = pinned.transform.position;
		Assert.Equal(side, System.Math.Sign(p.x));
		Assert.True(p.y < 0f);
		Assert.Equal(8f, p.z);
	}

	[Fact]
	public void SmallComponentsDoWhatTheirCodeSays()
	{
		GameObject go = new GameObject("button");
		go.AddComponent<UIButton>();
		Animation animation = go.AddComponent<Animation>();
		AnimatedButton button = go.AddComponent<AnimatedButton>();
		go.SetActive(false);
		// The object comes back between 1.9 s and 2.1 s after ShowLater.
		button.ShowLater();
		Run(1.9f);
		Assert.False(go.activeSelf);
		Run(0.2f);
		Assert.True(go.activeSelf);
		button.SetEnabled(false);
		Assert.Equal(UIButtonColor.State.Disabled, go.GetComponent<UIButton>().state);
		button.Hide();
		Assert.False(go.activeSelf);

		OnVisible visible = new GameObject("visible").AddComponent<OnVisible>();
		visible.button = button;
		// OnBecameVisible on another object activates the button again.
		visible.SendMessage("OnBecameVisible");
		Assert.True(go.activeSelf);

		go.AddComponent<ninja>().PlayAnimationClip("run");
		Assert.True(animation.IsPlaying("run"));

		Rainbow rainbow = new GameObject("rainbow").AddComponent<Rainbow>();
		rainbow.uiSprite = rainbow.gameObject.AddComponent<UISprite>();
		rainbow.prefix = "rainbow";
		// StartRainbow shows the prefix sprite, and StopRainbow deactivates the object.
		rainbow.StartRainbow();
		Assert.Equal("rainbow", rainbow.uiSprite.spriteName);
		rainbow.StopRainbow();
		Assert.False(rainbow.gameObject.activeSelf);

		// Test and CHUSEn write to the log during their first frame; only fixed fragments of that
		// output are checked.
		new GameObject("test").AddComponent<Test>();
		new GameObject("chusen").AddComponent<CHUSEn>();
		Engine.Frame();
		Assert.Contains("444=47614", log.ToString());
		Assert.Contains("num=", log.ToString());
	}
}
