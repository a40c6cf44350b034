/*
 * Reads food healing values, lootbox coin limits and ability shop costs from remote settings at
 * Start and again on every update event. The three list values arrive as comma-separated strings,
 * which StringToIntValue turns into integer lists. The getters return those lists, or fixed
 * defaults when the source string is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoteSettingHelper : MonoBehaviour
{
    public static RemoteSettingHelper Link;

    private int percentHPperFood;
    private int staticHPperFood;
    private string minLimitCoinsForLootbox;
    private string maxLimitCoinsForLootbox;
    private string abilitiesCosts;

    private List<int> minLimitsCoinslootBox = new List<int>();
    private List<int> maxLimitsCoinslootBox = new List<int>();
    private List<int> abilitiesShopCosts = new List<int>();

    void Awake()
    {
        // Assigned in Awake so callers can use Link before their own Start runs.
        Link = this;
    }

    void Start()
    {
        GetValuesFromRS();
        RemoteSettings.Updated += GetValuesFromRS;
    }

    void OnDestroy()
    {
        RemoteSettings.Updated -= GetValuesFromRS;
    }

    void GetValuesFromRS()
    {
        percentHPperFood = RemoteSettings.GetInt("percentHPperFood");
        staticHPperFood = RemoteSettings.GetInt("staticHPperFood");
        minLimitCoinsForLootbox = RemoteSettings.GetString("minLimitCoinsForLootbox");
        maxLimitCoinsForLootbox = RemoteSettings.GetString("maxLimitCoinsForLootbox");
        abilitiesCosts = RemoteSettings.GetString("abilitiesShopCosts");
        StringToIntValue();
    }

    void StringToIntValue()
    {
        // The lists are cleared first so a remote update replaces the old entries instead of
        // adding to them.
        minLimitsCoinslootBox.Clear();
        maxLimitsCoinslootBox.Clear();
        abilitiesShopCosts.Clear();
        //Ограничения лутбокса по монетам   
        string[] minsLimit = minLimitCoinsForLootbox.Split(',');
        string[] maxsLimit = maxLimitCoinsForLootbox.Split(',');
        int minCoin = 0;
        int maxCoin = 0;
        // Loops over the min entries and reads the max entry at the same index, so the max string
        // needs at least as many comma-separated entries as the min string.
        for(int i = 0; i < minsLimit.Length; i++)
        {
            // A failed parse gives 0, so "100,abc,300" yields 100, 0, 300.
            int.TryParse(minsLimit[i], out minCoin);
            int.TryParse(maxsLimit[i], out maxCoin);
            minLimitsCoinslootBox.Add(minCoin);
            maxLimitsCoinslootBox.Add(maxCoin);
            minCoin = 0;
            maxCoin = 0;
        }
        ///Стоимость способностей в игре
        string[] costs = abilitiesCosts.Split(',');
        for (int i = 0; i < costs.Length; i++)
        {
            int.TryParse(costs[i], out minCoin);
            abilitiesShopCosts.Add(minCoin);
            minCoin = 0;
        }
    }

    public int GetPercentHPperFood()
    {
        return percentHPperFood;
    }

     public int GetStaticHPperFood()
    {
        return staticHPperFood;
    }

     /// <summary>
     /// The list returned is the live one. It is cleared and refilled on each remote update, so
     /// callers holding it see the new values. A missing or empty key gives the defaults below.
     /// </summary>
     public List<int> GetMinCoinsForLootbox()
    {
        if(!string.IsNullOrEmpty(minLimitCoinsForLootbox))
        {
            return minLimitsCoinslootBox;
        }
        else
        {
            List<int> defaults = new List<int>();
            defaults.Add(100);
            defaults.Add(200);
            defaults.Add(300);
            return defaults;
        }
    }

     /// <summary>
     /// Same rule as the min getter: the live parsed list when the key is set, otherwise a fresh
     /// 100, 200, 300 list.
     /// </summary>
     public List<int> GetMaxCoinsForLootbox()
    {
         if(!string.IsNullOrEmpty(maxLimitCoinsForLootbox))
        {
            return maxLimitsCoinslootBox;
        }
        else
        {
            List<int> defaults = new List<int>();
            defaults.Add(100);
            defaults.Add(200);
            defaults.Add(300);
            return defaults;
        }
    }

    public List<int> GetAbilitiesCosts()
    {
        // Logs the parsed count on every call, even when the defaults are returned.
        Debug.Log(abilitiesShopCosts.Count);
        // An empty key gives a new default list in which the first ability costs 0.
        if (!string.IsNullOrEmpty(abilitiesCosts))
        {
            return abilitiesShopCosts;
        }
        else
        {
            List<int> defaults = new List<int>();
            defaults.Add(0);
            defaults.Add(3000);
            defaults.Add(5000);
            defaults.Add(7000);
            return defaults;
        }
    }
}
