using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Posts the game's tweets and acts on the answer: a tweet counts towards today's tweets and
	/// gives what it was posted for (a faster bake, the double-up, or a thank-you popup).
	/// </summary>
	public class TwitterEventListener : MonoBehaviour
	{
		/// <summary>
		/// The order TweetPanel's tweetJyoukyou and PopUpMenu's retry ids count on.
		/// </summary>
		public enum TweetType
		{
			Normal,
			Speed,
			Double,
			Rare,
		}

		/// <summary>
		/// True from a post until its answer.
		/// </summary>
		public static bool isTaking;

		public GameManager game;
		public TweetPost post;

		private TweetType tweetType;

		void OnEnable()
		{
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
		}

		void OnDisable()
		{
			TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
			TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		}

		/// <summary>
		/// A normal tweet posts the game's image file, the others a screenshot.
		/// </summary>
		public void TweetInvoke(TweetType type, string text)
		{
			isTaking = true;
			tweetType = type;
			game.TakePic(text, type == TweetType.Normal);
		}

		void requestDidFinishEvent(object result)
		{
			Debug.Log("requestDidFinishEvent");
			Utils.logObject(result);
			isTaking = false;

			game.tweetNum++;
			game.data.SaveLocal(game.tweetNum, "?tag=TweetToday");
			game.tweet.Hide();

			switch (tweetType)
			{
				case TweetType.Speed:
					game.StartBake(true);
					break;
				case TweetType.Double:
					game.doubleUp.Show();
					break;
				default:
					game.menu.ShowPopUp(PopUpType.info_tweeted, 0);
					break;
			}
		}

		/// <summary>
		/// The failed popup gets the tweet type as its id, so normal and speed tweets are offered
		/// again when it closes.
		/// </summary>
		void requestDidFailEvent(string error)
		{
			Debug.Log("requestDidFailEvent: " + error);
			isTaking = false;
			game.menu.ShowPopUp(PopUpType.info_tweeted_fail, (int)tweetType);
		}

		public void SendTweetMessage(string message)
		{
			post.Show(message);
		}
	}
}
