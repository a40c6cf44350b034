/*
 * Holds store data for each ability, served through IDrumElement, and keeps the ability pool in
 * one persistent instance. Start overwrites each pool entry's DNA cost from remote settings by
 * position. UpdateAbilitiesStatus copies the player's status for each ability into the pool by the
 * same position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AbilitiesElement : IDrumElement
{
	public Sprite Sprite;
	public int CostDNA;
	public int CostLVLPoints;
	public StoreDrum.eElementStatus Status;
	public Abilities.eType Type;

	public Sprite GetIcon()
	{
		return Sprite;
	}

	public int GetDNACost()
	{
		return CostDNA;
	}

	public int GetLVLPointsCost()
	{
		return CostLVLPoints;
	}

	public StoreDrum.eElementStatus GetStatus()
	{        
		return Status;
	}
}

public class PrefabsAbilities : MonoBehaviour
{
	public AbilitiesElement[] PoolAbilitiesData;
	
	// Awake
	void Awake()
	{
		// If an instance is already registered, this duplicate destroys its own object, so Link
		// stays on the first instance, which survives scene loads.
		if (PrefabsAbilities.Link)
			DestroyImmediate(this.gameObject);
		else
		{
			Link = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public static PrefabsAbilities Link { get; private set; }
	
	void Start()
	{
		SetCostAbilitiesFromRS();
	}
	
	public void UpdateAbilitiesStatus(Player player)
	{
		for (int i = 0; i < PoolAbilitiesData.Length; i++)
			PoolAbilitiesData[i].Status = (StoreDrum.eElementStatus)player.Abilities.AbilityStatus[i];
	}
	
	public List<IDrumElement> GetMonsterAbilities()
	{
		List<IDrumElement> ret = new List<IDrumElement>();
		foreach (AbilitiesElement el in PoolAbilitiesData)
			ret.Add(el);
		return ret;
	}

	private void SetCostAbilitiesFromRS()
	{
		List<int> ability_DNAcosts = RemoteSettingHelper.Link.GetAbilitiesCosts ();
		for (int i = 0; i < PoolAbilitiesData.Length; i++)
		{
			// Entry i takes cost i, so the remote list needs at least as many entries as the pool.
			PoolAbilitiesData [i].CostDNA = ability_DNAcosts [i];
		}
	}
	
}
