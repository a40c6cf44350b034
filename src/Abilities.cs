using UnityEngine;

/// <summary>
/// The player's abilities: which are bought (AbilityStatus, 1 = bought) and which one is
/// selected, both kept in PlayerPrefs, and the phases of the last used ability: active while
/// its Time is under AbilityInActiveTime, then recharging for AbilityTimeOfAction.
/// </summary>
public class Abilities
{
    /// <summary>
    /// Same order as PrefabsAbilities.PoolAbilitiesData and GI_UIElements.sprAbilitySprites.
    /// </summary>
    public enum eType
    {
        Acceleration,
        Strengthening,
        Invulnerability,
        Double_DNA
    }

    public class UsedAbilityInfo
    {
        public eType Type;
        /// <summary>
        /// Seconds since the ability was used.
        /// </summary>
        public float Time;
    }

    public static float[] AbilityInActiveTime = { 5f, 5f, 5f, 10f };
    public static float[] AbilityTimeOfAction = { 20f, 20f, 30f, 30f };

    public static float AccelerationCoef = 1.5f;
    public static float StrengtheningCoef = 1.5f;

    public int[] AbilityStatus;

    public UsedAbilityInfo UsedAbility = new UsedAbilityInfo();

    public Abilities()
    {
        AbilityStatus = new int[Helper.EnumUtil.GetCountEnumElements<eType>()];
        for (int i = 0; i < AbilityStatus.Length; i++)
        {
            // The first ability is free, so it counts as bought from the start.
            AbilityStatus[i] = PlayerPrefs.GetInt("AbilityStatus_" + i, i == 0 ? 1 : 0);
        }
        UsedAbility.Type = GetSelectedAbility();
        // Not used yet: the button starts ready.
        UsedAbility.Time = GetFullTime(UsedAbility.Type);
    }

    public eType GetSelectedAbility()
    {
        return (eType)PlayerPrefs.GetInt("AbilitySelected");
    }

    public void SelectAbility(eType type)
    {
        PlayerPrefs.SetInt("AbilitySelected", (int)type);
    }

    public void BuyAbility(eType type)
    {
        AbilityStatus[(int)type] = 1;
        PlayerPrefs.SetInt("AbilityStatus_" + (int)type, 1);
    }

    /// <summary>
    /// Uses the selected ability once the last one has recharged.
    /// </summary>
    public void UseAbility()
    {
        if (!IsReady())
        {
            return;
        }
        UsedAbility.Type = GetSelectedAbility();
        UsedAbility.Time = 0;
        DelegatesManager.OnPlayerUseAbility();
    }

    private bool IsReady()
    {
        return UsedAbility.Time >= GetFullTime(UsedAbility.Type);
    }

    public bool IsNowUsedAbility(eType type)
    {
        return UsedAbility.Type == type && UsedAbility.Time < AbilityInActiveTime[(int)type];
    }

    /// <summary>
    /// Called every frame by Monster.BaseUpdate.
    /// </summary>
    public void Update()
    {
        UsedAbility.Time = Mathf.Min(UsedAbility.Time + UnityEngine.Time.deltaTime, GetFullTime(UsedAbility.Type));
    }

    private static float GetFullTime(eType type)
    {
        return AbilityInActiveTime[(int)type] + AbilityTimeOfAction[(int)type];
    }
}
