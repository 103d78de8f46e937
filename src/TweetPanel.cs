/*
 * Runs a popup for composing a post. Each of the four Show methods records which case opened it in
 * tweetJyoukyou, sets the input's character limit, activates the panel and plays the background
 * slide and fade tweens forward. OnPost appends the promo text to the input, or to a random
 * localized message when the input is empty, and passes the result to the Twitter listener with
 * the tweet type for that case. Hide clears isOpen and reverses the tweens. OnPositioned and
 * OnFaded then branch on isOpen.
 */
using System;
using UnityEngine;
using Prime31;

public class TweetPanel : MonoBehaviour 
{
	public bool isOpen;
	public GameManager manager;
	public string promoSiteURL = "http://promo.example/memo/index.php?page=10";
	public string promoSiteURL_Android = "http://promo.example/memo/index.php?page=10";
	/// <summary>
	/// Total character budget for a post. The Show methods subtract 44 and the promo text length
	/// from it to get the input's limit.
	/// </summary>
	private int limit = 140;
	public string promoTextBeforURL = "    ゲーム「顔パン」より投稿→<無料でダウンロード>";
	private string shokiText = "Tap Here";

	public AnimatedButton animBtn, animPost;
	public TweenPosition bgTween;
	public GameObject bgOBJ;
	public TweenAlpha fadeAlpha, bgAlpha;
	public UIInput input;
	/// <summary>
	/// Records which method opened the panel: 0 Show, 1 ShowWhenSpeedUp, 2 ShowWhenDoubleUp, 3
	/// ShowWhenRare. OnPost maps this value to a tweet type.
	/// </summary>
	public int tweetJyoukyou;
	public UILabel lastTextLabel, inputLabel;

	public void OnEnter ()
	{
		// Shows the counter as used/allowed characters, for example "12/36".
		lastTextLabel.text = input.value.Length + "/" + input.characterLimit.ToString();
	}

	void Start ()
	{
		// Replaces the inspector default with localized text plus both promo URLs, so the
		// character limits computed later depend on this length.
		promoTextBeforURL = Localization.Get("Text_Promo") + promoSiteURL + Localization.Get("Text_Promo_Android") + promoSiteURL_Android;
	}

	public void ShowWhenRare ()
	{
		input.value = Localization.Get("TextAutoTweet" + UnityEngine.Random.Range(0, 3).ToString());
		tweetJyoukyou = 3;
		AudioController.Play("popup_show");
		
		// With a 60-character promo text the input allows 140 - 44 - 60 = 36 characters. A promo
		// text longer than 96 characters makes the limit zero or negative.
		input.characterLimit = limit - 44 - promoTextBeforURL.Length;
		lastTextLabel.text = input.value.Length + "/" + input.characterLimit.ToString();

		NGUITools.SetActive(this.gameObject, true);
		manager.isSpeedUp = false;
		isOpen = true;
		
		NGUITools.SetActive(bgOBJ, true);
		bgTween.PlayForward();

		NGUITools.SetActive(fadeAlpha.gameObject, true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
	}

	public void Show () 
	{
		input.value = Localization.Get("TextAutoTweet" + UnityEngine.Random.Range(0, 3).ToString());
		tweetJyoukyou = 0;
		AudioController.Play("popup_show");
		
		input.characterLimit = limit - 44 - promoTextBeforURL.Length;
		lastTextLabel.text = input.value.Length + "/" + input.characterLimit.ToString();
		
		NGUITools.SetActive(this.gameObject, true);
		manager.isSpeedUp = false;
		isOpen = true;
		
		NGUITools.SetActive(bgOBJ, true);
		bgTween.PlayForward();
		
		NGUITools.SetActive(fadeAlpha.gameObject, true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
	}

	public void ShowWhenSpeedUp ()
	{
		// Unlike Show and ShowWhenRare, this keeps whatever text the input already holds and plays
		// no popup sound.
		tweetJyoukyou = 1;
		
		input.characterLimit = limit - 44 - promoTextBeforURL.Length;
		lastTextLabel.text = input.value.Length + "/" + input.characterLimit.ToString();
		NGUITools.SetActive(this.gameObject, true);

		// OnCancel reads this flag to call manager.StartBake(false) before hiding.
		manager.isSpeedUp = true;
		isOpen = true;
		
		NGUITools.SetActive(bgOBJ, true);
		bgTween.PlayForward();
		
		NGUITools.SetActive(fadeAlpha.gameObject, true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
	}

	public void ShowWhenDoubleUp ()
	{
		tweetJyoukyou = 2;
		
		input.characterLimit = limit - 44 - promoTextBeforURL.Length;
		lastTextLabel.text = input.value.Length + "/" + input.characterLimit.ToString();
		NGUITools.SetActive(this.gameObject, true);

		manager.isSpeedUp = false;
		isOpen = true;
		
		NGUITools.SetActive(bgOBJ, true);
		bgTween.PlayForward();
		
		NGUITools.SetActive(fadeAlpha.gameObject, true);
		fadeAlpha.PlayForward();
		bgAlpha.PlayForward();
	}

	public void OnPositioned ()
	{
		// When closed, the background is moved back to its origin, deactivated and its alpha reset
		// for the next opening. When open, both buttons are animated in.
		if(!isOpen)
		{
			bgOBJ.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(bgOBJ, false);

			// リセット
			bgAlpha.alpha = 0.2f;
		}
		else
		{
			animBtn.Show();
			animPost.Show();
		}
	}

	public void OnCancel ()
	{
		if(manager.isSpeedUp)
		{
			manager.StartBake(false);
			Hide();
		}
		else
		{
			Hide();
		}
	}

	public void OnPost ()
	{
		// While TwitterEventListener.isTaking is set, only a localized notice is sent and nothing
		// is posted.
		if(TwitterEventListener.isTaking)
		{
			manager.twListener.SendTweetMessage(Localization.Get("TwMessageInvoking"));
		}
		else
		{
			int random = 0;
			string inputText = String.Empty;
			// An empty input falls back to one of three random auto messages. The promo text is
			// appended in both cases.
			if(input.value == String.Empty)
			{
				random = UnityEngine.Random.Range(0, 3);
				inputText = Localization.Get("TextAutoTweet" + random.ToString()) + promoTextBeforURL;
			}
			else
			{
				inputText = input.value + promoTextBeforURL;
			}

			// Values outside 0 to 3 match no case, so nothing is posted.
			switch(tweetJyoukyou)
			{
				case 0:
					manager.twListener.TweetInvoke(TwitterEventListener.TweetType.Normal, inputText);
					break;
				case 1:
					manager.twListener.TweetInvoke(TwitterEventListener.TweetType.Speed, inputText);
					break;
				case 2:
					manager.twListener.TweetInvoke(TwitterEventListener.TweetType.Double, inputText);
					break;
				case 3:
					manager.twListener.TweetInvoke(TwitterEventListener.TweetType.Rare, inputText);
					break;
			}
		}
	}

	public void OnFaded ()
	{
		// Acts only after isOpen is cleared: the fade sprite is made transparent, then it and the
		// panel are deactivated.
		if(!isOpen)
		{
			fadeAlpha.gameObject.GetComponent<UISprite>().alpha = 0f;
			NGUITools.SetActive(fadeAlpha.gameObject, false);
			NGUITools.SetActive(this.gameObject, false);
		}
	}

	public void Hide ()
	{
		AudioController.Play("btn_cancel");
		// Clearing isOpen before reversing makes OnPositioned and OnFaded take their closing
		// branches when next called.
		isOpen = false;
		bgAlpha.PlayReverse();
		fadeAlpha.PlayReverse();
		bgTween.PlayReverse();
		animBtn.Hide();
		animPost.Hide();
	}
}
