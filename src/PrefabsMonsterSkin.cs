/*
 * A persistent single-instance catalogue of skin elements, nested as category, then type, then
 * part array, then index. GetElement walks that nesting by casting the enums to indexes.
 * GetStartKitElement fixes the lookup to the first Organic Type1 element of a part. The static
 * CountAvailableToBuy scans the catalogue through Link.
 */
using UnityEngine;

public class PrefabsMonsterSkin : MonoBehaviour 
{
	public static PrefabsMonsterSkin Link { get; private set; }

	void Awake()
	{
		if (PrefabsMonsterSkin.Link)
			DestroyImmediate(this.gameObject);
		else
		{
			Link = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public MonsterSkinCategory[] Skin;
	public Material[] AlphaAndMisc;

	public MonsterSkinElement GetStartKitElement(MonsterSkin.eSkinElement skinElementType)
	{
		return GetElement(MonsterSkin.eSkinCategory.Organic, MonsterSkin.eSkinType.Type1, skinElementType, 0);
	}

	public MonsterSkinElement GetElement(MonsterSkin.eSkinCategory category, MonsterSkin.eSkinType type, MonsterSkin.eSkinElement elementType, int index)
	{
		// Any eSkinElement value other than the four handled parts returns null.
		if (elementType == MonsterSkin.eSkinElement.Body)
			return Skin[(int)(category)].TypeElement[(int)(type)].Body[index];
		else if (elementType == MonsterSkin.eSkinElement.ForeLimbs)
			return Skin [(int)(category)].TypeElement [(int)(type)].ForeLimbs [index];
		else if (elementType == MonsterSkin.eSkinElement.HindLimbs)
			return Skin [(int)(category)].TypeElement [(int)(type)].HindLimbs [index];
		else if (elementType == MonsterSkin.eSkinElement.Misc)
			return Skin [(int)(category)].TypeElement [(int)(type)].Misc [index];
		else
			return null;
	}

	/// <summary>
	/// Counts ForeLimbs, Body and HindLimbs entries that have a mesh and a DNA cost above 0; Misc
	/// is not counted. With -1, or any category at or above FORM_COUNT_CATEGORIES, it returns the
	/// total over all categories, and otherwise only that category's count. The loops use the
	/// GameConstants counts, so every array must have at least that many entries.
	/// </summary>
	public static int CountAvailableToBuy(int elementCategory = -1)
	{
		if (elementCategory >= GameConstants.FORM_COUNT_CATEGORIES)
			elementCategory = -1;

		int ret = 0;
		int[] countByCategory = new int[GameConstants.FORM_COUNT_CATEGORIES];

		for (int c = 0; c < GameConstants.FORM_COUNT_CATEGORIES; ++c)
		{
			for (int t = 0; t < GameConstants.FORM_COUNT_TYPES_IN_CATEGORY; ++t)
			{
				for (int i = 0; i < GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE; ++i)
				{
					if (Link.Skin [c].TypeElement [t].ForeLimbs [i].Mesh != null && Link.Skin [c].TypeElement [t].ForeLimbs [i].CostDNA > 0)
						countByCategory [c] += 1;
					if (Link.Skin [c].TypeElement [t].Body [i].Mesh != null && Link.Skin [c].TypeElement [t].Body [i].CostDNA > 0)
						countByCategory [c] += 1;
					if (Link.Skin [c].TypeElement [t].HindLimbs [i].Mesh != null && Link.Skin [c].TypeElement [t].HindLimbs [i].CostDNA > 0)
						countByCategory [c] += 1;
				}
			}
		}

		if (elementCategory == -1)
		{
			foreach (int c in countByCategory)
				ret += c;
		}
		else
		{
			ret = countByCategory [elementCategory];
		}

		return ret;

	}
}
