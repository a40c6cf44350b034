using UnityEngine;

/// <summary>
/// Stat upgrades. Each level adds PercentPerLevel percent of the stat's base value, and the worn
/// skin parts and weapon add their impacts, also in percent of the base. The player's levels are
/// kept in PlayerPrefs; bots have none.
/// </summary>
public class ImproveParams
{
    /// <summary>
    /// MaxHealth, Damage, Speed in the order of MonsterSkin.ImpactParams.
    /// </summary>
    public enum ImproveParamTypes
    {
        MaxHealth,
        Damage,
        Speed,
        WeaponDamage
    }

    private const float PercentPerLevel = 10f;

    /// <summary>
    /// Level points for one level of any stat.
    /// </summary>
    public int ImproveParamCost = 1;

    private Monster _owner;
    private int[] _levels = new int[Helper.EnumUtil.GetCountEnumElements<ImproveParamTypes>()];

    public ImproveParams(Monster owner)
    {
        _owner = owner;
        if (owner is Player)
        {
            for (int i = 0; i < _levels.Length; i++)
            {
                _levels[i] = PlayerPrefs.GetInt("ImproveParam_" + (ImproveParamTypes)i);
            }
        }
    }

    /// <summary>
    /// One level up; the caller pays ImproveParamCost.
    /// </summary>
    public void Improve(ImproveParamTypes type)
    {
        _levels[(int)type]++;
        PlayerPrefs.SetInt("ImproveParam_" + type, _levels[(int)type]);
    }

    /// <summary>
    /// The bonus over the base value. impact is the skin and weapon impact to count (-999: what
    /// the monster wears now); levelOffset is added to the bought level (1: the next level).
    /// </summary>
    public float GetImproveValue(ImproveParamTypes type, int impact = -999, int levelOffset = 0)
    {
        if (impact == -999)
        {
            impact = GetWornImpact(type);
        }
        float percent = (_levels[(int)type] + levelOffset) * PercentPerLevel + impact;
        return GetBasicValueForImprove(type) * percent / 100f;
    }

    public float GetBasicValueForImprove(ImproveParamTypes type)
    {
        switch (type)
        {
            case ImproveParamTypes.MaxHealth:
                return RemoteSettingsMonster.Link.GetBasicMaxHealth();
            case ImproveParamTypes.Damage:
                return RemoteSettingsMonster.Link.GetBasicDamage();
            case ImproveParamTypes.Speed:
                return RemoteSettingsMonster.Link.GetBasicSpeed();
            default:
                return _owner.Weapon.Params.Damage;
        }
    }

    private int GetWornImpact(ImproveParamTypes type)
    {
        if (type == ImproveParamTypes.WeaponDamage)
        {
            return 0;
        }
        MonsterSkin.ImpactParams param = (MonsterSkin.ImpactParams)type;
        MonsterSkin skin = _owner.Skin;
        // The player's worn weapon is the saved one (the store may show a tried-on one).
        Player player = _owner as Player;
        Weapons.WeaponType selected = player == null ? null : player.WeaponData.GetSelectedWeapon();
        int weaponImpact = selected == null ? _owner.Weapon.GetImpactParam(param) : _owner.Weapon.GetImpactParam(param, (int)selected.Type, selected.ViewID);
        return skin.GetImpactParam(param, skin.GetForeLimbsIndex(), skin.GetBodyIndex(), skin.GetHindLimbsIndex()) + weaponImpact;
    }
}
