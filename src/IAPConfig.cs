/*
 * Reads the coin packs once from a JSON text resource into a hashtable keyed by itemprice_id. It
 * then answers lookups by id and by the consumable flag. Load must run before the getters; until
 * then they see an empty table.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The coin packs sold in the shop, read from Resources/IAPConfig (a JSON list), keyed by itemprice_id.
/// </summary>
public class IAPConfig
{
    public static IAPConfig Instance = new IAPConfig();

    private Hashtable iapTable = new Hashtable();

    public void Load()
    {
        // Load starts a new table, so reloading drops any entry the file no longer has.
        iapTable = new Hashtable();
        TextAsset asset = Resources.Load("IAPConfig") as TextAsset;
        List<object> list = (List<object>)Json.Deserialize(asset.text);
        foreach (object item in list)
        {
            Dictionary<string, object> entry = (Dictionary<string, object>)item;
            IAPInfo info = new IAPInfo();
            // MiniJSON gives numbers as long or double, so they are converted rather than cast.
            info.itemprice_id = Convert.ToInt32(entry["itemprice_id"]);
            info.product_id = (string)entry["product_id"];
            info.name = (string)entry["name"];
            info.desc = (string)entry["desc"];
            info.gold = Convert.ToInt32(entry["gold"]);
            info.gold_unit = (string)entry["gold_unit"];
            info.usd = Convert.ToDouble(entry["usd"]);
            info.consumable = Convert.ToInt32(entry["consumable"]);
            // A repeated itemprice_id overwrites the earlier entry.
            iapTable[info.itemprice_id] = info;
        }
    }

    /// <summary>
    /// The entries whose consumable equals the argument, keyed by itemprice_id.
    /// </summary>
    public Hashtable GetIAPByConsumable(int consumable)
    {
        Hashtable found = new Hashtable();
        foreach (DictionaryEntry de in iapTable)
        {
            IAPInfo info = (IAPInfo)de.Value;
            if (info.consumable == consumable)
            {
                found[de.Key] = info;
            }
        }
        return found;
    }

    public IAPInfo GetIAPByItemPriceId(int itemprice_id)
    {
        // An unknown id gives null, because a Hashtable returns null for a missing key.
        return iapTable[itemprice_id] as IAPInfo;
    }
}

public class IAPInfo
{
    public int itemprice_id;
    public string product_id;
    public string name;
    public string desc;
    public int gold;
    public string gold_unit;
    public double usd;
    public int consumable;
}
