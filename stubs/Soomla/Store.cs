// Stand-in for the Soomla store and the app store's billing (not their code): the catalogue the game hands
// in, the store's events, and a billing that answers unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message)
		{
			Debug.LogError(tag + ": " + message);
		}
	}
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;
	}

	public class PurchaseWithMarket
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem { ProductId = productId, Price = price };
		}

		public override string ToString()
		{
			return "market " + MarketItem.ProductId + " " + MarketItem.Price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId,
			PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class EquippableVG : LifetimeVG
	{
		public EquippableVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class UpgradeVG : LifetimeVG
	{
		public UpgradeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped;
		public static Action<EquippableVG> OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action OnBillingSupported;
		public static Action OnBillingNotSupported;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<PurchasableVirtualItem, string> OnMarketPurchaseDeferred;
		public static Action OnRestoreTransactionsStarted;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action OnSoomlaStoreInitialized;
		public static Action<int> OnUnexpectedStoreError;
		public static Action<PurchasableVirtualItem> OnVerificationStarted;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
	}

	public static class SoomlaStore
	{
		/// <summary>The billing's answer: unpaid. Only a test sets it, to see a paid purchase.</summary>
		public static bool billingAnswersPaid;
		static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			if (StoreEvents.OnSoomlaStoreInitialized != null)
				StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void StartIabServiceInBg()
		{
			if (StoreEvents.OnIabServiceStarted != null)
				StoreEvents.OnIabServiceStarted();
		}

		public static void StopIabServiceInBg()
		{
			if (StoreEvents.OnIabServiceStopped != null)
				StoreEvents.OnIabServiceStopped();
		}

		/// <summary>Buys the catalogue item sold as that market product; the billing's answer decides the event.</summary>
		public static void BuyMarketItem(string productId, string payload)
		{
			// In this stub an unknown product id throws an ArgumentException before any event is
			// raised.
			PurchasableVirtualItem item = Find(productId);
			if (item == null)
				throw new ArgumentException("No market item with product id " + productId);
			if (StoreEvents.OnMarketPurchaseStarted != null)
				StoreEvents.OnMarketPurchaseStarted(item);
			// In this stub no billing service is asked. The static flag alone picks between the
			// purchase event and the cancelled event, at once and inside this call. Soomla instead
			// hands the purchase to the platform's billing and reports the outcome later.
			if (billingAnswersPaid)
			{
				if (StoreEvents.OnMarketPurchase != null)
					StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string>());
			}
			else if (StoreEvents.OnMarketPurchaseCancelled != null)
				StoreEvents.OnMarketPurchaseCancelled(item);
		}

		/// <summary>Nothing was ever bought here, so nothing comes back.</summary>
		public static void RestoreTransactions()
		{
			// In this stub the restore finishes at once with success and brings back no items.
			// Soomla instead asks the platform store for past purchases.
			if (StoreEvents.OnRestoreTransactionsStarted != null)
				StoreEvents.OnRestoreTransactionsStarted();
			if (StoreEvents.OnRestoreTransactionsFinished != null)
				StoreEvents.OnRestoreTransactionsFinished(true);
		}

		static PurchasableVirtualItem Find(string productId)
		{
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(assets.GetCurrencyPacks());
			items.AddRange(assets.GetGoods());
			return items.Find(i => i.PurchaseType.MarketItem.ProductId == productId);
		}
	}
}
