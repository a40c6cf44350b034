/*
 * Describes satellites for the store drum and keeps their pool in one persistent instance. Each
 * time the holder is enabled, and on every remote settings update while it is enabled, each pool
 * entry's damage, speed, attack speed, area and costs are read from remote settings. Keys are
 * numbered by pool position, and a missing key keeps the current value as the default.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SatteliteElement : IDrumElement
{
	public Mesh Mesh;
	public Sprite Sprite;
	public int CostDNA;
	public int CostLVLPoints;
	public float Damage;
	public int Area;
	public float Speed;
	public float AttackSpeed;
	public Satellites.Satellites.eType Type;
	public StoreDrum.eElementStatus Status;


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

public class PrefabsSatellites : MonoBehaviour
{
	public GameObject prefabSatellite;
	public SatteliteElement[] PoolSatellitesData;

	void Awake()
	{
		if (PrefabsSatellites.Link)
			DestroyImmediate(this.gameObject);
		else
		{
			Link = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public static PrefabsSatellites Link { get; private set; }
	
	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable attaches one handler per enabled
	/// period. The immediate call applies values that are already cached.
	/// </summary>
	void OnEnable()
	{
		HandleRemoteUpdate ();
		RemoteSettings.Updated += HandleRemoteUpdate;
	}
	
	void OnDisable()
	{
		RemoteSettings.Updated -= HandleRemoteUpdate;
	}
	
	private void HandleRemoteUpdate()
	{
		for (int i = 0; i < PoolSatellitesData.Length; ++i)
		{ 
			// Entry i reads the keys for number i+1, so element 0 uses keys starting
			// "Satellite1_". Reordering the pool changes which settings each satellite gets.
			PoolSatellitesData[i].Damage = RemoteSettings.GetFloat("Satellite" + (i+1) + "_PercentDamage", PoolSatellitesData[i].Damage);
			PoolSatellitesData[i].Speed = RemoteSettings.GetFloat("Satellite" + (i+1) + "_Speed", PoolSatellitesData[i].Speed);
			PoolSatellitesData[i].AttackSpeed = RemoteSettings.GetFloat("Satellite" + (i+1) + "_AttackSpeed", PoolSatellitesData[i].AttackSpeed);
			PoolSatellitesData[i].Area = RemoteSettings.GetInt("Satellite" + (i+1) + "_AreaRadius", PoolSatellitesData[i].Area);
			PoolSatellitesData[i].CostDNA = RemoteSettings.GetInt("Satellite" + (i+1) + "_CostDNA", PoolSatellitesData[i].CostDNA);
			PoolSatellitesData[i].CostLVLPoints = RemoteSettings.GetInt("Satellite" + (i+1) + "_CostLVLPoints", PoolSatellitesData[i].CostLVLPoints);
		}
	}
	
	public void UpdateSatellitesStatus(Player player)
	{
	}
	
	public List<IDrumElement> GetMonsterSatellites()
	{
		List<IDrumElement> ret = new List<IDrumElement>();
		// The list holds references to the pool entries, so later remote updates show through it.
		foreach (SatteliteElement el in PoolSatellitesData)
			ret.Add(el);
		return ret;
	}
}
