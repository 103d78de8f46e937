// Stand-ins for the Prime31 plug-ins (Twitter, Tapjoy, Google billing, Android notifications and
// review prompt). Twitter, Tapjoy and billing are servers and the rest a device, none of which is
// here: each call logs and answers through its manager's message (a post succeeds, Tapjoy's
// placements are ready at once, a purchase is never paid).
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
			Debug.Log("Twitter set up");
		}

		public static void postStatusUpdate(string status)
		{
			Debug.Log("Tweet posted: " + status);
			Managers.Get<TwitterManager>().Post(status);
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			Debug.Log("Tweet posted with a " + image.Length + "-byte image: " + status);
			Managers.Get<TwitterManager>().Post(status);
		}
	}

	public static class Tapjoy
	{
		public static void init(string sdkKey)
		{
			Debug.Log("Tapjoy set up");
			Managers.Get<TapjoyManager>().SendMessage("tapjoyInitCompleted", true);
		}

		public static void setDebugEnabled(bool isEnabled)
		{
			Debug.Log("Tapjoy debug: " + isEnabled);
		}

		public static void requestPlacement(string placement)
		{
			TapjoyManager manager = Managers.Get<TapjoyManager>();
			manager.SendMessage("requestDidSucceed", placement);
			manager.SendMessage("contentIsReady", placement);
		}

		public static void showPlacementContent(string placement)
		{
			TapjoyManager manager = Managers.Get<TapjoyManager>();
			manager.SendMessage("contentDidAppear", placement);
			manager.SendMessage("contentDidDisappear", placement);
		}

		public static void spendCurrency(int amount)
		{
			Debug.Log("Tapjoy currency spent: " + amount);
			Managers.Get<TapjoyManager>().SendMessage("spendCurrencySucceeded");
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}

public static class GoogleIAB
{
	/// <summary>The store's answer to a purchase: unpaid. Only test code replaces it.</summary>
	public static System.Action<string> answer = Unpaid;

	public static void init(string publicKey)
	{
		Debug.Log("Billing set up");
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("Purchase asked: " + sku);
		answer(sku);
	}

	/// <summary>Nothing is paid here: the store answers that the purchase failed.</summary>
	private static void Unpaid(string sku)
	{
		Prime31.Managers.Get<GoogleIABManager>().SendMessage("purchaseFailed", "unpaid: " + sku);
	}
}

public static class EtceteraAndroid
{
	/// <summary>Seconds from scheduling of each pending notification.</summary>
	public static readonly List<long> pendingNotifications = new List<long>();

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message)
	{
		Debug.Log("Review prompt asked: " + title + " / " + message);
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText)
	{
		pendingNotifications.Add(secondsFromNow);
		Debug.Log("Notification in " + secondsFromNow + " s: " + title + " / " + tickerText);
		return pendingNotifications.Count;
	}

	public static void cancelAllNotifications()
	{
		pendingNotifications.Clear();
		Debug.Log("Notifications cancelled");
	}
}
