/*
 * Subscribes to the static TapjoyManager events while the component is enabled, and removes the
 * same handlers when it is disabled. Most handlers only log. currencyEarnedEvent adds the earned
 * amount to the game's coins and to the saved coin total, shows a localized notice, and then
 * spends that amount through Tapjoy. A failed request shows a localized notice, and a placement
 * whose content is ready is shown at once. The game field must be set for these handlers to work.
 */
using UnityEngine;
using Prime31;


namespace Prime31
{	
	public class TapjoyEventListener : MonoBehaviour
	{
		/// <summary>
		/// Pairs with OnDisable, so each enable adds one set of handlers and each disable removes
		/// it; without the removal, a disabled or destroyed listener would still receive the static
		/// events.
		/// </summary>
		void OnEnable()
		{
			// Listen to all events
			TapjoyManager.tapjoyInitCompletedEvent += tapjoyInitCompletedEvent;
			TapjoyManager.currencyRequestFailedEvent += currencyRequestFailedEvent;
			TapjoyManager.currencyRequestSucceededEvent += currencyRequestSucceededEvent;
			TapjoyManager.spendCurrencyFailedEvent += spendCurrencyFailedEvent;
			TapjoyManager.spendCurrencySucceededEvent += spendCurrencySucceededEvent;
			TapjoyManager.awardCurrencyFailedEvent += awardCurrencyFailedEvent;
			TapjoyManager.awardCurrencySucceededEvent += awardCurrencySucceededEvent;
			TapjoyManager.currencyEarnedEvent += currencyEarnedEvent;
			TapjoyManager.requestDidSucceedEvent += requestDidSucceedEvent;
			TapjoyManager.requestDidFailEvent += requestDidFailEvent;
			TapjoyManager.contentIsReadyEvent += contentIsReadyEvent;
			TapjoyManager.contentDidAppearEvent += contentDidAppearEvent;
			TapjoyManager.contentDidDisappearEvent += contentDidDisappearEvent;
		}

		/// <summary>
		/// This must list exactly the handlers added in OnEnable, or the leftover subscriptions
		/// keep firing.
		/// </summary>
		void OnDisable()
		{
			// Remove all event handlers
			TapjoyManager.tapjoyInitCompletedEvent -= tapjoyInitCompletedEvent;
			TapjoyManager.currencyRequestFailedEvent -= currencyRequestFailedEvent;
			TapjoyManager.currencyRequestSucceededEvent -= currencyRequestSucceededEvent;
			TapjoyManager.spendCurrencyFailedEvent -= spendCurrencyFailedEvent;
			TapjoyManager.spendCurrencySucceededEvent -= spendCurrencySucceededEvent;
			TapjoyManager.awardCurrencyFailedEvent -= awardCurrencyFailedEvent;
			TapjoyManager.awardCurrencySucceededEvent -= awardCurrencySucceededEvent;
			TapjoyManager.currencyEarnedEvent -= currencyEarnedEvent;
			TapjoyManager.requestDidSucceedEvent -= requestDidSucceedEvent;
			TapjoyManager.requestDidFailEvent -= requestDidFailEvent;
			TapjoyManager.contentIsReadyEvent -= contentIsReadyEvent;
			TapjoyManager.contentDidAppearEvent -= contentDidAppearEvent;
			TapjoyManager.contentDidDisappearEvent -= contentDidDisappearEvent;
		}

		void tapjoyInitCompletedEvent( bool didSucceed )
		{
			Debug.Log("tapjoyInitCompletedEvent: " + didSucceed);
		}

		void currencyRequestFailedEvent( string error )
		{
			Debug.Log("currencyRequestFailedEvent: " + error);
		}

		void currencyRequestSucceededEvent( string currencyName, int amount )
		{
			Debug.Log("currencyRequestSucceededEvent. currencyName: " + currencyName + ", amount: " + amount );
		}

		void spendCurrencyFailedEvent( string error )
		{
			Debug.Log("spendCurrencyFailedEvent: " + error);
		}

		void spendCurrencySucceededEvent()
		{
			Debug.Log("spendCurrencySucceededEvent" );
		}

		void awardCurrencyFailedEvent( string error )
		{
			Debug.Log("awardCurrencyFailedEvent: " + error);
		}

		void awardCurrencySucceededEvent()
		{
			Debug.Log("awardCurrencySucceededEvent" );
		}

		/// <summary>
		/// Moves earned currency into local coins, first into the running game and then into the
		/// saved total.
		/// </summary>
		void currencyEarnedEvent( int amount )
		{
			Debug.Log("currencyEarnedEvent: " + amount);
			game.AddCoin(amount);
		// The saved total is read before it is written; a saved 100 plus an amount of 20 stores
		// 120.
		game.data.SaveLocal (ES2.Load<int>(DataManager.filename+"?tag=totalCoins")+amount, "?tag=totalCoins", true);
			
		
			game.twListener.SendTweetMessage(Localization.Get("TextEarnedPoint"));
			
			// Spends the same amount that was credited locally, so the Tapjoy balance drops by
			// what the game received.
			Tapjoy.spendCurrency(amount);

			 }

		void requestDidSucceedEvent( string placement )
		{
			Debug.Log("requestDidSucceedEvent: " + placement );
		}

		void requestDidFailEvent( string placement )
		{
			Debug.Log("requestDidFailEvent: " + placement );
			
			// Shows the failure to the player through the same notice path used for earned
			// currency.
			game.twListener.SendTweetMessage(Localization.Get("TextVideoLoadedFailled"));
			
		}

		void contentIsReadyEvent( string placement )
		{
			Debug.Log("contentIsReadyEvent: " + placement );
			
			// Shows content for the same placement that reported ready, with no further step in
			// between.
			Tapjoy.showPlacementContent(placement);
		}

		void contentDidAppearEvent( string placement )
		{
			Debug.Log("contentDidAppearEvent: " + placement );
		}

		void contentDidDisappearEvent( string placement )
		{
			Debug.Log("contentDidDisappearEvent: " + placement );
		}
	
		/// <summary>
		/// Dereferenced by the currency, notice and failure handlers, so it must be assigned.
		/// </summary>
		public GameManager game;
			 	
	}
}
