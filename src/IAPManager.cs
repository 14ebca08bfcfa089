/*
 * Wraps store setup and purchases behind one static instance. Start creates the event handler once
 * and initializes the store. Purchase records the GameObject to credit later, then buys the
 * product mapped to the item price id.
 */
using System;
using UnityEngine;
using Soomla.Store;

public class IAPManager
{
    public static IAPEventHandler iap_event_handler;
	public IAPManager ()
	{
	}
	
	public static IAPManager Instance = new IAPManager();

	public void Start()
	{
		// This check keeps a second Start from subscribing every store event again.
		if (iap_event_handler != null) return;
		try
		{
			iap_event_handler = new IAPEventHandler();
			SoomlaStore.Initialize(new IAPAsset());
		}
		catch(Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}

	public void Update()
	{
	
	}

	public void StoreOpening()
	{
		SoomlaStore.StartIabServiceInBg();
	}

    public void StoreClosing()
    {
        SoomlaStore.StopIabServiceInBg();
    }
	
	public void Purchase(int itemprice_id, GameObject obj)
	{
		IAPEventHandler.obj = obj;
		try
		{
			IAPInfo info = IAPConfig.Instance.GetIAPByItemPriceId(itemprice_id);
			SoomlaStore.BuyMarketItem(info.product_id,string.Empty);
		}
		catch(Exception ex)
		{
			Debug.Log(ex.Message);
		}
	   
	}
	
	
	public void RestoreTransactions()
	{ 
		SoomlaStore.RestoreTransactions();
	}
}
