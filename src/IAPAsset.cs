/*
 * Describes the gold currency and the purchasable items to the Soomla store. The constructor reads
 * IAPConfig: each entry with consumable flag 1 becomes both a currency pack granting info.gold
 * coins and a single-use good under the same item id. Entries with flag 0 become lifetime goods.
 * The getters hand Soomla the single gold currency, the packs, the goods and one category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class IAPAsset : IStoreAssets
{
    public static VirtualCurrency GOLD_CURRENCY = new VirtualCurrency(
            "Golds",                                // name
            "golds",                               // description
            "currency_gold"                        // item id
            );

    // Virtual Currency Packs:
    public List<VirtualCurrencyPack> vcp_list = null;

    // Virtual Goods:
    public List<VirtualGood> vg_list = null;
    public List<VirtualGood> ltvg_list = null;

    public IAPAsset()
    {
        vcp_list = new List<VirtualCurrencyPack>();
        vg_list = new List<VirtualGood>();
        Hashtable itemlist = IAPConfig.Instance.GetIAPByConsumable(1);
        // Hashtable enumeration order is not defined, so the list order may vary. Each entry's
        // itemprice_id, as a string, is the item id, paired with its market product id and usd
        // price.
        foreach (DictionaryEntry de in itemlist)
        {
            IAPInfo info = (IAPInfo)de.Value;

            vcp_list.Add(new VirtualCurrencyPack(
                    info.name,                            // name
                    info.desc,                          // description
                    info.itemprice_id.ToString(),                     // item id
                    info.gold,                            // number of currency in the pack
                    GOLD_CURRENCY_ITEM_ID,                 // the currency associated with this pack
                    new PurchaseWithMarket(info.product_id, info.usd)));         // purchase type and value

            vg_list.Add(new SingleUseVG(                        // type
                    info.name,                            // name
                    info.desc,                          // description
                    info.itemprice_id.ToString(),                          // item id
                    new PurchaseWithMarket(info.product_id, info.usd)));        // purchase type with product ID
        }

        // Lifetime goods (LifetimeVG):

        ltvg_list = new List<VirtualGood>();
        // Flag 0 entries become lifetime goods in ltvg_list.
        Hashtable ltlist = IAPConfig.Instance.GetIAPByConsumable(0);
        foreach (DictionaryEntry de in ltlist)
        {
            IAPInfo info = (IAPInfo)de.Value;
            ltvg_list.Add(new LifetimeVG(
                    info.name,                            // name
                    info.desc,         // description
                    info.itemprice_id.ToString(),                      // item id
                    new PurchaseWithMarket(info.product_id, info.usd)));        // purchase type
        }
    }
    // Virtual Goods:
    public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
            "No Ads",                               // name
            "No More Ads!",                         // description
            NO_ADS_LIFETIME_PRODUCT_ID,            // item id
            new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 1.99));   // purchase type

    // Virtual Categories
    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
            "General", new List<string>(new string[] { GOLD_ITEM_ID })
            );

    // ID for GOLD currency:
    public const string GOLD_CURRENCY_ITEM_ID = "currency_gold";

    // ID for GOLD virtual good:
    public const string GOLD_ITEM_ID = "golds";
    /// <summary>
    /// Used both as the item id and as the market product id of NO_ADS_LTVG.
    /// </summary>
    public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";

    public int GetVersion()
    {
        return -3;
    }


 
    /// <summary>
    /// Only one currency, GOLD_CURRENCY.
    /// </summary>
    public VirtualCurrency[] GetCurrencies(){
		return new VirtualCurrency[]{GOLD_CURRENCY};
    }

	/// <summary>
	/// ToArray copies the list, so later changes to vg_list do not affect an array already
	/// returned.
	/// </summary>
	public VirtualGood[] GetGoods(){
		return vg_list.ToArray();
    }

	public VirtualCurrencyPack[] GetCurrencyPacks(){
		return vcp_list.ToArray();
    }

	public VirtualCategory[] GetCategories(){
		return new VirtualCategory[]{GENERAL_CATEGORY};
    }
}
