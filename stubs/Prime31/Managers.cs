// Stand-in for the Prime31 plug-ins' manager objects. On the phone the native side answers a
// call by sending a message to the manager's object, which raises the manager's static event;
// here the stand-ins (and the example's "send") send those messages. Each manager's object is
// made on first use.
using System;
using UnityEngine;

namespace Prime31
{
	public static class Managers
	{
		public static T Get<T>() where T : MonoBehaviour, new()
		{
			GameObject go = GameObject.Find(typeof(T).Name);
			if (go == null)
			{
				go = new GameObject(typeof(T).Name);
			}
			T manager = go.GetComponent<T>();
			return manager != null ? manager : go.AddComponent<T>();
		}
	}

	/// <summary>
	/// A post is answered after half a second of network time, with success unless a failure
	/// ("requestDidFail") was sent for it first.
	/// </summary>
	public class TwitterManager : MonoBehaviour
	{
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		private string pending;
		private float answerAt;

		internal void Post(string status)
		{
			pending = status;
			answerAt = Time.unscaledTime + 0.5f;
		}

		void Update()
		{
			if (pending != null && Time.unscaledTime >= answerAt)
			{
				string status = pending;
				pending = null;
				SendMessage("requestDidFinish", status);
			}
		}

		public void requestDidFinish(string response)
		{
			if (requestDidFinishEvent != null)
			{
				requestDidFinishEvent(response);
			}
		}

		public void requestDidFail(string error)
		{
			pending = null;
			if (requestDidFailEvent != null)
			{
				requestDidFailEvent(error);
			}
		}
	}

	public class TapjoyManager : MonoBehaviour
	{
		public static event Action<bool> tapjoyInitCompletedEvent;
		public static event Action<string> currencyRequestFailedEvent;
		public static event Action<string, int> currencyRequestSucceededEvent;
		public static event Action<string> spendCurrencyFailedEvent;
		public static event Action spendCurrencySucceededEvent;
		public static event Action<string> awardCurrencyFailedEvent;
		public static event Action awardCurrencySucceededEvent;
		public static event Action<int> currencyEarnedEvent;
		public static event Action<string> requestDidSucceedEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<string> contentIsReadyEvent;
		public static event Action<string> contentDidAppearEvent;
		public static event Action<string> contentDidDisappearEvent;

		public void tapjoyInitCompleted(bool didSucceed)
		{
			if (tapjoyInitCompletedEvent != null) tapjoyInitCompletedEvent(didSucceed);
		}

		public void spendCurrencySucceeded()
		{
			if (spendCurrencySucceededEvent != null) spendCurrencySucceededEvent();
		}

		public void currencyEarned(int amount)
		{
			if (currencyEarnedEvent != null) currencyEarnedEvent(amount);
		}

		public void requestDidSucceed(string placement)
		{
			if (requestDidSucceedEvent != null) requestDidSucceedEvent(placement);
		}

		public void requestDidFail(string placement)
		{
			if (requestDidFailEvent != null) requestDidFailEvent(placement);
		}

		public void contentIsReady(string placement)
		{
			if (contentIsReadyEvent != null) contentIsReadyEvent(placement);
		}

		public void contentDidAppear(string placement)
		{
			if (contentDidAppearEvent != null) contentDidAppearEvent(placement);
		}

		public void contentDidDisappear(string placement)
		{
			if (contentDidDisappearEvent != null) contentDidDisappearEvent(placement);
		}
	}
}

/// <summary>
/// The billing plug-in's manager. The store stand-in only ever answers a failure; a success is
/// raised by test code alone.
/// </summary>
public class GoogleIABManager : MonoBehaviour
{
	public static Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	public void purchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error);
		}
	}
}
