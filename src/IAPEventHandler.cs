/*
 * Bridges store callbacks to the game. Constructing an instance subscribes a lambda to each store
 * event, and each lambda forwards its arguments to the method of the same name. Most handlers only
 * write a log line. A completed market purchase credits gold through the GameObject held in the
 * static obj, and a cancelled one asks the ad manager for an interstitial. The subscriptions are
 * anonymous lambdas, so they cannot be removed, and each constructed instance adds another full
 * set of handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

public class IAPEventHandler
{
	/// <summary>
	/// IAPManager.Purchase assigns this before buying, and onMarketPurchase reads its GUICamera. A
	/// purchase that completes before any Purchase call therefore finds it unset.
	/// </summary>
	public static GameObject obj;
    /// <summary>
    /// Wiring happens in the constructor, so creating the object is what connects it to the store.
    /// </summary>
    public IAPEventHandler ()
	{
        StoreEvents.OnMarketPurchase +=
            (pvi, payload, extra) => onMarketPurchase(pvi, payload, extra);

        StoreEvents.OnMarketRefund +=
            (pvi) => onMarketRefund(pvi);

        StoreEvents.OnItemPurchased +=
            (pvi, payload) => onItemPurchased(pvi, payload);

        StoreEvents.OnGoodEquipped +=
            (good) => onGoodEquipped(good);

        StoreEvents.OnGoodUnEquipped +=
            (good) => onGoodUnequipped(good);

        StoreEvents.OnGoodUpgrade +=
            (vg, currentUpgrade) => onGoodUpgrade(vg, currentUpgrade);

        StoreEvents.OnBillingSupported +=
            () => onBillingSupported();

        StoreEvents.OnBillingNotSupported +=
            () => onBillingNotSupported();

        StoreEvents.OnMarketPurchaseStarted +=
        (data) => onMarketPurchaseStarted(data);

        StoreEvents.OnItemPurchaseStarted +=
        (data) => onItemPurchaseStarted(data);

        StoreEvents.OnCurrencyBalanceChanged +=
        (currency,balace,amoutAdded) => onCurrencyBalanceChanged(currency,balace,amoutAdded);

        StoreEvents.OnGoodBalanceChanged +=
        (good,balance,amountAdded) => onGoodBalanceChanged(good,balance,amountAdded);

        StoreEvents.OnMarketPurchaseCancelled +=
        (data) => onMarketPurchaseCancelled(data);

        StoreEvents.OnMarketPurchaseDeferred +=
        (pvi,payload) => onMarketPurchaseDeferred(pvi,payload);

        StoreEvents.OnRestoreTransactionsStarted +=
        () => onRestoreTransactionsStarted();

        StoreEvents.OnRestoreTransactionsFinished +=
		(success) => onRestoreTransactionsFinished(success);

        StoreEvents.OnSoomlaStoreInitialized +=
        () => onSoomlaStoreInitialized();

        StoreEvents.OnUnexpectedStoreError +=
        (errorCode) => onUnexpectedStoreError(errorCode);

        StoreEvents.OnVerificationStarted +=
        (pvi) => onVerificationStarted(pvi);

        StoreEvents.OnIabServiceStarted +=
        () => onIabServiceStarted();

        StoreEvents.OnIabServiceStopped +=
        () => onIabServiceStopped();
    }
    
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
		
		// The store item id must be the numeric item price id that IAPConfig uses. int.Parse
		// throws on any other text, which ends the handler before any gold is paid or the log line
		// is written.
		int itemPriceId = int.Parse(pvi.ItemId);
		IAPInfo info = IAPConfig.Instance.GetIAPByItemPriceId(itemPriceId);
		// Only entries whose gold_unit is exactly "Coin" pay out. A missing entry or any other
		// unit still reaches the log line but credits nothing.
		if (info != null && info.gold_unit.Equals("Coin"))
		{
			// info.gold is handed to GameMain.PayGold through the GUICamera on obj, so obj must
			// carry that component.
			obj.GetComponent<GUICamera>().gameMain.PayGold(info.gold);
		}
      
        Debug.Log ("onMarketPurchase:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);
    }
    
    public void onMarketRefund(PurchasableVirtualItem pvi)
    {
        Debug.Log ("onMarketRefund");
   
    }
    
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        Debug.Log ("onItemPurchased");
   

    }
    
    public void onGoodEquipped(EquippableVG good)
    {
        Debug.Log ("onGoodEquipped");
   

    }
    
    public void onGoodUnequipped(EquippableVG good)
    {
        Debug.Log ("onGoodUnequipped");
   

    }
    
    public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
    {
        Debug.Log ("onGoodUpgrade");


    }
    
    public void onBillingSupported()
    {
        Debug.Log ("onBillingSupported");

    }
    
    public void onBillingNotSupported()
    {

        Debug.Log ("onBillingNotSupported");

    }
    
    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
       
        Debug.Log ("onMarketPurchaseStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);
    }
    
    public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
               Debug.Log ("onItemPurchaseStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);
    }


    
    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
		// A cancelled store purchase is used as the point to create and request an interstitial
		// ad, before the log line.
		AdManager.Instance.CreateAndRequestInterstitial();
        Debug.Log ("onMarketPurchaseCancelled:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);
    }

    public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload)
    {
         Debug.Log ("onMarketPurchaseDeferred:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);
   
    }

    
    public void onUnexpectedStoreError(int errorCode)
    {
        // Errors go through Soomla's own error logger with a tag, while the other handlers use
        // Debug.Log.
        SoomlaUtils.LogError ("onUnexpectedStoreError","error with code: " + errorCode);
   


    }
    
    public void onMarketItemsRefreshStarted()
    {
        Debug.Log ("onMarketItemsRefreshStarted:");

    }
    
    public void onMarketItemsRefreshFinished(List<MarketItem> marketitems)
    {
        Debug.Log ("onMarketItemsRefreshFinished:");

    }

    
    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        Debug.Log ("onCurrencyBalanceChanged");

    }
    
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        Debug.Log ("onGoodBalanceChanged");

    }


    
    public void onRestoreTransactionsStarted()
    {
        Debug.Log ("onRestoreTransactionsStarted");

    }

    public void onRestoreTransactionsFinished(bool success)
    {
// success is only logged, so restored purchases are not credited here.
Debug.Log ("onRestoreTransactionsFinished:" + success);
              

    }


    
    public void onVerificationStarted(PurchasableVirtualItem pvi)
    {
       // Each pvi log line joins description, item id, name and purchase type with |, so one item
       // can be followed across the started, verification and completed events.
       Debug.Log ("onVerificationStarted:" + pvi.Description + "|" + pvi.ItemId + "|" + pvi.Name + "|" + pvi.PurchaseType);

    }
    
    public void onSoomlaStoreInitialized()
    {
        Debug.Log ("onSoomlaStoreInitialized");

    }



    
    public void onIabServiceStarted()
    {
        Debug.Log ("onIabServiceStarted");

    }



    
    public void onIabServiceStopped()
    {
        Debug.Log ("onIabServiceStopped");
 

    }
}
