/*
 * Serializable data for one skin part: mesh, material, stat impacts and costs, exposed to the
 * store drum through IDrumElement.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSkinElement : IDrumElement
{
	public int Identifier;
	public Mesh Mesh;
	public Material Material;    
	public Sprite Icon;
	public int MaxHealthImpact;
	public int SpeedImpact;
	public int DamageImpact;
	public int CostDNA;
	public int CostLVLPoints;
	public MonsterSkin.eSkinCategory Category;
	public MonsterSkin.eSkinType Type;
	public MonsterSkin.eSkinElement PartType;
	public eElementStatus Status;

	/// <summary>
	/// GetStatus casts these values to StoreDrum.eElementStatus, so each number here must mean the
	/// same status there.
	/// </summary>
	public enum eElementStatus
	{
		None = 0, // stan żadna wartość domyślna = 0
		Bought = 1, // kupiony zapłaciłem wertosię
	}

	public Sprite GetIcon() 
	{
		return Icon;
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
		return (StoreDrum.eElementStatus)Status;
	}
	
	
}
