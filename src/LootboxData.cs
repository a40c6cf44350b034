/*
 * Tracks how many lootboxes of each type the player holds, and keeps the counts in PlayerPrefs
 * under "CountLootbox_" plus the type index. Open spends a box and writes the box type and a
 * random card count to PlayerPrefs. GivePrizeAheadOfTime later reads those values and, for each
 * remaining card, asks LootboxManager.Link to generate a prize, then grants it through GivePrize.
 * GivePrize applies the prize that LootboxManager currently holds and then resets it there.
 * Discount cards are stored per weapon and per skin element and capped at MaxDiscountCard.
 */
using UnityEngine;

public class LootboxData
{
    public const int CountLootboxTypes = 3;
    /// <summary>
    /// Indexed by (int)LootboxManager.eType, so the enum's values must stay within
    /// 0..CountLootboxTypes-1.
    /// </summary>
    public int[] Lootbox = new int[CountLootboxTypes];
    /// <summary>
    /// The cap on stored discount cards. GetSkinElementDiscountMul divides by 10, so at this cap it
    /// returns 1.0.
    /// </summary>
    public static int MaxDiscountCard = 10;

    private Player player;

    public LootboxData(Player player)
    {
        this.player = player;
        // Loading in the constructor means counts start from saved values. Keys that were never
        // written read as 0.
        Load();
    }

    public void Load()
    {
        for(int i = 0; i < CountLootboxTypes; i++)
        {
            Lootbox[i] = PlayerPrefs.GetInt("CountLootbox_" + i);
        }
    }

    public void Save()
    {
        for (int i = 0; i < CountLootboxTypes; i++)
        {
            PlayerPrefs.SetInt("CountLootbox_" + i, Lootbox[i]);
        }
    }

    public void Give(LootboxManager.eType type)
    {
        Lootbox[(int)type]++;
        DelegatesManager.OnPlayerReceivedLootbox(type);
        Save();
    }

    /// <summary>
    /// A negative count is ignored. A count of 0 still raises OnPlayerReceivedLootbox and saves.
    /// </summary>
    public void Give(LootboxManager.eType type, int count)
    {
        if (count < 0)
            return;

        Lootbox[(int)type] += count;
        DelegatesManager.OnPlayerReceivedLootbox(type);
        Save();
    }

    /// <summary>
    /// For skin-element and weapon prizes, the item comes from LootboxManager's current selection,
    /// and that selection is reset after use. The prize value is reset in every case, including
    /// prize types the switch does not handle.
    /// </summary>
    public void GivePrize(LootboxManager.ePrizeType prize, int value)
    {
        switch (prize)
        {
            case LootboxManager.ePrizeType.DNA:
                player.PlayerData.AddPlayerDNA(value);
                break;

            case LootboxManager.ePrizeType.LVLPoints:
                player.PlayerData.AddLVLPoints(value);
                break;

            case LootboxManager.ePrizeType.SkinElement:
                MonsterSkin.eSkinElement _partType = LootboxManager.Link.GetActualSkinPart();
                ActiveMonsterSkinElement _skinElement = LootboxManager.Link.GetActualPrizeSkinElement();

                AddSkinElementDiscount(_partType, _skinElement, value);
                LootboxManager.Link.ResetActualPrizeSkinElement();
                break;

            case LootboxManager.ePrizeType.Weapon:
                Weapons.WeaponType _weapon = LootboxManager.Link.GetActualPrizeWeapon();
                AddWeaponDiscount(_weapon, value);

                LootboxManager.Link.ResetActualPrizeWeapon();
                break;
        }
        LootboxManager.Link.ResetPrizeValue();
    }

    /// <summary>
    /// First grants a prize that was already generated but not yet given; a value of -1 means none
    /// is pending. Then it generates and grants one prize per card left, using the type stored by
    /// Open, and decrements the stored card count until it reaches 0.
    /// </summary>
    public void GivePrizeAheadOfTime()
    {
        int type = PlayerPrefs.GetInt("OpenLootbox_LootboxType");
        if (LootboxManager.Link.GetActualPrizeValue() != -1)
            GivePrize(LootboxManager.Link.GetActualPrizeType(), LootboxManager.Link.GetActualPrizeValue());

        while (GetCountCardInOppenedLootbox() > 0)
        {
            LootboxManager.Link.GeneratePrize((LootboxManager.eType)type);
            GivePrize(LootboxManager.Link.GetActualPrizeType(), LootboxManager.Link.GetActualPrizeValue());
            TakeCardInOppenedLootbox();
        }
    }

    /// <summary>
    /// Returns the lowest type index that has at least one box, or -1 when the player has none.
    /// </summary>
    public int GetNextLootbox()
    {
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<LootboxManager.eType>(); i++)
        {
            if(GetCountLootBox((LootboxManager.eType)i) > 0)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Prefers the requested type when it is in range and non-empty. Otherwise it falls back to the
    /// lowest non-empty type, or -1.
    /// </summary>
    public int GetNextLootbox(int lootboxType)
    {
        if(lootboxType < 0 || lootboxType >= Helper.EnumUtil.GetCountEnumElements<LootboxManager.eType>())
        {
            return GetNextLootbox();
        }

        if (GetCountLootBox((LootboxManager.eType)lootboxType) > 0)
        {
            return lootboxType;
        }

        return GetNextLootbox();
    }

    public bool IsPlayerHaveAnyLootbox()
    {
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<LootboxManager.eType>(); i++)
        {
            if (GetCountLootBox((LootboxManager.eType)i) > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing without a box of this type. The box type and card count go straight into
    /// PlayerPrefs, while Save persists only the box counts.
    /// </summary>
    public void Open(LootboxManager.eType type)
    {
        if (GetCountLootBox(type) < 1)
            return;

        Lootbox[(int)type]--;

        // The roll is 0..99. Type1: 0–50 gives 1 card (51%), otherwise 2. Type2: 0–40 gives 1
        // (41%), 41–80 gives 2 (40%), 81–99 gives 3 (19%). Type3: 0–20 gives 1 (21%), 21–60 gives
        // 2 (40%), 61–99 gives 3 (39%). Any other type leaves the previous card count in place.
        int chanceSpawnWithDopLootbox = UnityEngine.Random.Range(0, 100);
        PlayerPrefs.SetInt("OpenLootbox_LootboxType", (int)type);
        switch (type)
        {
            case LootboxManager.eType.Type1:
                if(chanceSpawnWithDopLootbox <= 50)
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 1);
                else
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 2);
                break;

            case LootboxManager.eType.Type2:
                if (chanceSpawnWithDopLootbox <= 40)
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 1);
                else if(chanceSpawnWithDopLootbox <= 80)
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 2);
                else
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 3);
                break;

            case LootboxManager.eType.Type3:
                if (chanceSpawnWithDopLootbox <= 20)
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 1);
                else if (chanceSpawnWithDopLootbox <= 60)
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 2);
                else
                    PlayerPrefs.SetInt("OpenLootbox_CountCard", 3);
                break;

            default:
                break;
        }

        Save();
    }

    public int GetCountCardInOppenedLootbox()
    {
        return PlayerPrefs.GetInt("OpenLootbox_CountCard");
    }

    /// <summary>
    /// Never takes the stored card count below 0.
    /// </summary>
    public void TakeCardInOppenedLootbox()
    {
        if (GetCountCardInOppenedLootbox() < 1)
            return;

        PlayerPrefs.SetInt("OpenLootbox_CountCard", GetCountCardInOppenedLootbox() - 1);
    }

    public int GetCountLootBox(LootboxManager.eType Type)
    {
        return Lootbox[(int)Type];
    }

    public int GetSkinElementDiscount(MonsterSkin.eSkinElement partType, ActiveMonsterSkinElement skinElement)
    {
        return PlayerPrefs.GetInt(FormatSkinElementDiscountPrefsName(partType, skinElement), 0);
    }

    public int GetWeaponDiscount(Weapons.WeaponsManager.eType Type, int ViewID)
    {
        return PlayerPrefs.GetInt(FormatWeaponDiscountPrefsName(Type, ViewID), 0);
    }

    public float GetSkinElementDiscountMul(MonsterSkin.eSkinElement partType, ActiveMonsterSkinElement skinElement)
    {
        // Converts stored cards to a fraction in tenths: 4 cards give 0.4.
        return PlayerPrefs.GetInt(FormatSkinElementDiscountPrefsName(partType, skinElement), 0) / 10.0f;
    }

    /// <summary>
    /// Adds first and then clamps to MaxDiscountCard, so 8 stored plus 5 gives 10, not 13.
    /// </summary>
    public void AddWeaponDiscount(Weapons.WeaponType weapon, int value)
    {
        PlayerPrefs.SetInt(FormatWeaponDiscountPrefsName(weapon.Type, weapon.ViewID), (PlayerPrefs.GetInt(FormatWeaponDiscountPrefsName(weapon.Type, weapon.ViewID)) + value));

        if (PlayerPrefs.GetInt(FormatWeaponDiscountPrefsName(weapon.Type, weapon.ViewID)) > MaxDiscountCard)
            PlayerPrefs.SetInt(FormatWeaponDiscountPrefsName(weapon.Type, weapon.ViewID), MaxDiscountCard);
    }

    public void AddSkinElementDiscount(MonsterSkin.eSkinElement partType, ActiveMonsterSkinElement skinElement, int value)
    {
        PlayerPrefs.SetInt(FormatSkinElementDiscountPrefsName(partType, skinElement), (PlayerPrefs.GetInt(FormatSkinElementDiscountPrefsName(partType, skinElement)) + value));

        if (PlayerPrefs.GetInt(FormatSkinElementDiscountPrefsName(partType, skinElement)) > MaxDiscountCard)
            PlayerPrefs.SetInt(FormatSkinElementDiscountPrefsName(partType, skinElement), MaxDiscountCard);
    }

    private string FormatSkinElementDiscountPrefsName(MonsterSkin.eSkinElement partType, ActiveMonsterSkinElement skinElement)
    {
        // The part type enters the key as its enum name, whereas the weapon key uses the numeric
        // type. Renaming an eSkinElement member therefore orphans saved skin discounts under the
        // old name.
        return "SkinDiscount_" + partType + "_" + skinElement.SkinCategory + "_" + skinElement.SkinType + "_" + skinElement.SkinIndex;
    }

    private string FormatWeaponDiscountPrefsName(Weapons.WeaponsManager.eType Type, int ViewID)
    {
        return "WeaponDiscount_" + (int)Type + "_" + ViewID;
    }
}
