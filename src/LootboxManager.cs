/*
 * Draws lootbox prizes and stores the current prize in PlayerPrefs so other code can read it back
 * later. Start builds a table of value ranges for each lootbox type and prize type. It seeds the
 * DNA ranges from remote lists, then overrides any range that remote settings supply, and does so
 * again on every settings update. GeneratePrize picks a prize type by fixed weights and falls back
 * to DNA when the needed weapon or skin element is missing. It then writes the type, the value and
 * any weapon or skin details, and the GetActual methods read those keys back.
 */
using UnityEngine;
using System.Collections.Generic;
using Weapons;

public class LootboxManager : MonoBehaviour 
{
	public Sprite sprEmpty;
	public Sprite[] sprLootbox;
	public Mesh[] meshLootbox;

	public Sprite[] sprPrizeIcon;
	public Sprite[] sprPrizeBackground;

	/// <summary>
	/// Rows are indexed by eType and columns by ePrizeType, so both enums' integer values must stay
	/// 0-based and contiguous.
	/// </summary>
	private LootboxPrizes [ , ] LootboxPrizesValues;

	public static LootboxManager Link { get; private set; }

	void Awake()
	{
		// Unlike the other holders, each new instance simply replaces Link.
		Link = this;
	}

	void Start()
	{
		LootboxPrizesValues = new LootboxPrizes[Helper.EnumUtil.GetCountEnumElements<eType>(), Helper.EnumUtil.GetCountEnumElements<ePrizeType>()];

		// Both remote lists must hold at least three entries, read at indexes 0 to 2, one per
		// lootbox type.
		List<int> minCoins = RemoteSettingHelper.Link.GetMinCoinsForLootbox ();
		List<int> maxCoins = RemoteSettingHelper.Link.GetMaxCoinsForLootbox ();

		LootboxPrizesValues [(int)eType.Type1, (int)ePrizeType.DNA] = new LootboxPrizes(minCoins[0], maxCoins[0]);
		LootboxPrizesValues [(int)eType.Type1, (int)ePrizeType.LVLPoints] = new LootboxPrizes(1,1);
		LootboxPrizesValues [(int)eType.Type1, (int)ePrizeType.SkinElement] = new LootboxPrizes (1, 1);
		LootboxPrizesValues [(int)eType.Type1, (int)ePrizeType.Weapon] = new LootboxPrizes (1, 1);

		LootboxPrizesValues [(int)eType.Type2, (int)ePrizeType.DNA] = new LootboxPrizes (minCoins[1], maxCoins[1]);
		LootboxPrizesValues [(int)eType.Type2, (int)ePrizeType.LVLPoints] = new LootboxPrizes (1, 1);
		LootboxPrizesValues [(int)eType.Type2, (int)ePrizeType.SkinElement] = new LootboxPrizes (1, 3);
		LootboxPrizesValues [(int)eType.Type2, (int)ePrizeType.Weapon] = new LootboxPrizes (1, 3);

		LootboxPrizesValues [(int)eType.Type3, (int)ePrizeType.DNA] = new LootboxPrizes (minCoins[2], maxCoins[2]);
		LootboxPrizesValues [(int)eType.Type3, (int)ePrizeType.LVLPoints] = new LootboxPrizes (1, 1);
		LootboxPrizesValues [(int)eType.Type3, (int)ePrizeType.SkinElement] = new LootboxPrizes (1, 4);
		LootboxPrizesValues [(int)eType.Type3, (int)ePrizeType.Weapon] = new LootboxPrizes (1, 4);

		// Applying remote values at once covers settings already fetched. The subscription
		// reapplies them on later updates and is removed in OnDestroy.
		HandleRemoteUpdate ();
		RemoteSettings.Updated += HandleRemoteUpdate;
	}

	void OnDestroy()
	{
		RemoteSettings.Updated -= HandleRemoteUpdate;
	}

	private void HandleRemoteUpdate()
	{
		int[] prizeRange;
		for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<eType> (); ++i)
		{
			// Keys are numbered from 1 for each lootbox type, so type index 0 reads
			// "LB1_PrizesRangeDNA". When fewer than two numbers come back, the range built in
			// Start is kept.
			prizeRange = Helper.ReadDataFromStringToInt (RemoteSettings.GetString ("LB" + (i + 1) + "_PrizesRangeDNA"));
			if (prizeRange.Length >= 2)
				LootboxPrizesValues [i, (int)ePrizeType.DNA].SetRange (prizeRange [0], prizeRange [1]);

			prizeRange = Helper.ReadDataFromStringToInt (RemoteSettings.GetString ("LB" + (i + 1) + "_PrizesRangeLVLPoints"));
			if (prizeRange.Length >= 2)
				LootboxPrizesValues [i, (int)ePrizeType.LVLPoints].SetRange (prizeRange [0], prizeRange [1]);

			prizeRange = Helper.ReadDataFromStringToInt (RemoteSettings.GetString ("LB" + (i + 1) + "_PrizesRangeSkinElem"));
			if (prizeRange.Length >= 2)
				LootboxPrizesValues [i, (int)ePrizeType.SkinElement].SetRange (prizeRange [0], prizeRange [1]);

			prizeRange = Helper.ReadDataFromStringToInt (RemoteSettings.GetString ("LB" + (i+1) + "_PrizesRangeWeaponElem"));
			if (prizeRange.Length >= 2)
				LootboxPrizesValues [i, (int)ePrizeType.Weapon].SetRange (prizeRange [0], prizeRange [1]);
		}
	}


	/// <summary>
	/// Levels 0 and 1 map to Type1, 2 and 3 map to Type2, and every other value maps to Type3,
	/// including negatives and levels above 4.
	/// </summary>
	public eType GetLootboxLevelForAchievement(int achievLevel)
	{
		eType ret = eType.Type3;

		if (achievLevel == 0 || achievLevel == 1)
			ret = eType.Type1;
		else if (achievLevel == 2 || achievLevel == 3)
			ret = eType.Type2;
		else if (achievLevel == 4)
			ret = eType.Type3;

		return ret;
	}

	public void GeneratePrize(eType lootboxType)
	{
		// A random skin element and a random weapon are drawn before the prize type, so either
		// branch can use them. A null one turns that outcome into DNA below.
		GeneratedSkinElement skinElement = MonsterSkin.GenerateRandomSkinElement();
		WeaponType _weapon = WeaponsManager.GenerateRandomWeapon ();

		ActiveMonsterSkinElement element = skinElement.element;
		MonsterSkin.eSkinElement skinPart = skinElement.partType;

		List<int> weights = new List<int> ();

		switch (lootboxType) 
		{
			case eType.Type1:
				// Weights are added in ePrizeType order (DNA, LVLPoints, SkinElement, Weapon) and
				// total 100 for each lootbox type.
				weights.Add (70);
				weights.Add (0);
				weights.Add (22);
				weights.Add (8);
				ePrizeType result1 = (ePrizeType)Helper.RandomDistrib.GetRandomElementIndex (weights);
				// A chosen weapon or skin prize becomes DNA when its item is null. Only this DNA
				// branch writes no weapon or skin details.
				if (result1 == ePrizeType.DNA || (result1 == ePrizeType.Weapon && _weapon == null) || (result1 == ePrizeType.SkinElement && element == null))
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.DNA);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.DNA].GetRandomValue());
				}
				else if (result1 == ePrizeType.Weapon)
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.Weapon);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues[(int)lootboxType, (int)ePrizeType.Weapon].GetRandomValue());
					// Weapon and skin prizes also store which item was won. Their value comes from
					// the count range, so Type1's (1,1) always gives 1.
					LootboxManager.Link.SetActualPrizeWeapon (_weapon);
				}
				else
				{
					// LVLPoints has weight 0 for Type1, so this last branch is reached only by
					// SkinElement.
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.SkinElement);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.SkinElement].GetRandomValue());
					LootboxManager.Link.SetActualPrizeSkinElement (skinPart, element);
				}
				break;

			case eType.Type2:
				// Type2's weights 60/5/25/10 add a small chance of level points, which the final
				// else handles.
				weights.Add (60);
				weights.Add (5);
				weights.Add (25);
				weights.Add (10);
				ePrizeType result2 = (ePrizeType)Helper.RandomDistrib.GetRandomElementIndex (weights);
				if (result2 == ePrizeType.DNA || (result2 == ePrizeType.Weapon && _weapon == null) || (result2 == ePrizeType.SkinElement && element == null))
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.DNA);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.DNA].GetRandomValue());
				}
				else if (result2 == ePrizeType.Weapon)
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.Weapon);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues[(int)lootboxType, (int)ePrizeType.Weapon].GetRandomValue());
					LootboxManager.Link.SetActualPrizeWeapon (_weapon);
				}
				else if (result2 == ePrizeType.SkinElement) 
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.SkinElement);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.SkinElement].GetRandomValue());
					LootboxManager.Link.SetActualPrizeSkinElement (skinPart, element);
				}
				else
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.LVLPoints);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.LVLPoints].GetRandomValue());
				}
				break;

			case eType.Type3:
				// Type3 moves weight from DNA (50) to level points (10), skin (28) and weapon
				// (12).
				weights.Add (50);
				weights.Add (10);
				weights.Add (28);
				weights.Add (12);
				ePrizeType result3 = (ePrizeType)Helper.RandomDistrib.GetRandomElementIndex (weights);
				if (result3 == ePrizeType.DNA || (result3 == ePrizeType.Weapon && _weapon == null) || (result3 == ePrizeType.SkinElement && element == null))
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.DNA);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.DNA].GetRandomValue());
				}
				else if (result3 == ePrizeType.Weapon)
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.Weapon);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues[(int)lootboxType, (int)ePrizeType.Weapon].GetRandomValue());
					LootboxManager.Link.SetActualPrizeWeapon (_weapon);
				}
				else if (result3 == ePrizeType.SkinElement) 
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.SkinElement);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.SkinElement].GetRandomValue());
					LootboxManager.Link.SetActualPrizeSkinElement (skinPart, element);
				}
				else
				{
					PlayerPrefs.SetInt ("LootboxPrize_Type", (int)ePrizeType.LVLPoints);
					PlayerPrefs.SetInt ("LootboxPrize_Value", LootboxPrizesValues [(int)lootboxType, (int)ePrizeType.LVLPoints].GetRandomValue());
				}
				break;
		}
	}



	public ePrizeType GetActualPrizeType()
	{
		// A missing key reads as 0, which is DNA.
		return (ePrizeType)PlayerPrefs.GetInt ("LootboxPrize_Type");
	}

	public int GetActualPrizeValue()
	{
		// A missing key reads as 0. After ResetPrizeValue it reads -1.
		return PlayerPrefs.GetInt ("LootboxPrize_Value");
	}

	public ActiveMonsterSkinElement GetActualPrizeSkinElement()
	{
		// Builds a new element from the stored keys. Any missing key gives 0 for that field.
		ActiveMonsterSkinElement el = new ActiveMonsterSkinElement ();
		el.SkinCategory = (MonsterSkin.eSkinCategory)PlayerPrefs.GetInt ("LootboxPrize_ElementCat");
		el.SkinType = (MonsterSkin.eSkinType)PlayerPrefs.GetInt ("LootboxPrize_ElementType");
		el.SkinIndex = PlayerPrefs.GetInt ("LootboxPrize_ElementIndex");

		return el;
	}
	public MonsterSkin.eSkinElement GetActualSkinPart()
	{
		return (MonsterSkin.eSkinElement)PlayerPrefs.GetInt ("LootboxPrize_ElementPart");
	}

	public WeaponType GetActualPrizeWeapon()
	{
		// Rebuilds the weapon from the two stored integers. Missing keys give type 0 and view 0.
		return new WeaponType ((WeaponsManager.eType)PlayerPrefs.GetInt ("LootboxPrize_WeaponType"), PlayerPrefs.GetInt ("LootboxPrize_WeaponViewID"));
	}


	public void SetActualPrizeWeapon(WeaponType wType)
	{
		PlayerPrefs.SetInt ("LootboxPrize_WeaponType",(int)wType.Type);
		PlayerPrefs.SetInt ("LootboxPrize_WeaponViewID", wType.ViewID);
	}

	/// <summary>
	/// Deletes only the weapon detail keys. The prize type and value keys stay.
	/// </summary>
	public void ResetActualPrizeWeapon()
	{
		PlayerPrefs.DeleteKey ("LootboxPrize_WeaponType");
		PlayerPrefs.DeleteKey ("LootboxPrize_WeaponViewID");
	}


	public void SetActualPrizeSkinElement(MonsterSkin.eSkinElement elem, ActiveMonsterSkinElement element)
	{	
		PlayerPrefs.SetInt ("LootboxPrize_ElementPart", (int)elem);
		PlayerPrefs.SetInt ("LootboxPrize_ElementCat", (int)element.SkinCategory);
		PlayerPrefs.SetInt ("LootboxPrize_ElementType", (int)element.SkinType);
		PlayerPrefs.SetInt ("LootboxPrize_ElementIndex", element.SkinIndex);
	}

	public void ResetActualPrizeSkinElement()
	{
		PlayerPrefs.DeleteKey ("LootboxPrize_ElementPart");
		PlayerPrefs.DeleteKey ("LootboxPrize_ElementCat");
		PlayerPrefs.DeleteKey ("LootboxPrize_ElementType");
		PlayerPrefs.DeleteKey ("LootboxPrize_ElementIndex");
	}

	/// <summary>
	/// Writes -1 rather than deleting the key.
	/// </summary>
	public void ResetPrizeValue()
	{
		PlayerPrefs.SetInt ("LootboxPrize_Value", -1);
	}

	public enum eType
	{
		Type1 = 0,
		Type2 = 1,
		Type3 = 2
	}

	public enum ePrizeType
	{
		DNA = 0,
		LVLPoints = 1,
		SkinElement = 2,
		Weapon = 3		
	}

	/// <summary>
	/// A changeable value range for one lootbox type and prize type. SetRange replaces it after
	/// construction, as remote updates do.
	/// </summary>
	public class LootboxPrizes
	{
		public int rangeMin;
		public int rangeMax;

		public LootboxPrizes(int minValue, int maxValue)
		{
			rangeMin = 0;
			rangeMax = 0;

			SetRange (minValue, maxValue);
		}

		public void SetRange(int min, int max)
		{
			rangeMin = min;
			rangeMax = max;
		}

		public int GetRandomValue()
		{
			// Unity's integer Random.Range excludes the maximum, so (1,3) yields 1 or 2, and equal
			// bounds such as (1,1) return 1.
			return Random.Range (rangeMin, rangeMax);
		}
	}

}
