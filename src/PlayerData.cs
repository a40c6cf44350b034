using UnityEngine;

/// <summary>
/// The player's DNA and level points, kept in PlayerPrefs. Negative amounts spend them; every
/// change tells the interface.
/// </summary>
public class PlayerData
{
    public int GetPlayerDNA()
    {
        return PlayerPrefs.GetInt("Data_DNA");
    }

    public void AddPlayerDNA(int value)
    {
        PlayerPrefs.SetInt("Data_DNA", GetPlayerDNA() + value);
        GameInterfaceDelegates.OnDNAUpdated();
    }

    public int GetPlayerLVLPoints()
    {
        return PlayerPrefs.GetInt("Data_LVLPoints");
    }

    public void AddLVLPoints(int value)
    {
        PlayerPrefs.SetInt("Data_LVLPoints", GetPlayerLVLPoints() + value);
        GameInterfaceDelegates.OnLVLUpdated();
    }
}
