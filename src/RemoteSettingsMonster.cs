using UnityEngine;

/// <summary>
/// Base speed, health and damage of every monster, and the bots' damage coefficient per level,
/// read from remote settings at start and on every update.
/// </summary>
public class RemoteSettingsMonster : MonoBehaviour
{
    public static RemoteSettingsMonster Link { get; private set; }

    private float _basicSpeed;
    private float _basicMaxHealth;
    private float _basicDamage;
    private float[] _botDamageCoefs;

    void Awake()
    {
        // One instance is kept across scenes, like the other holders of shared data.
        if (RemoteSettingsMonster.Link)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        Link = this;
        DontDestroyOnLoad(this.gameObject);
        // Read in Awake, since monsters ask for these values in their own Start.
        GetValuesFromRS();
        RemoteSettings.Updated += GetValuesFromRS;
    }

    void GetValuesFromRS()
    {
        _basicSpeed = RemoteSettings.GetFloat("Monster_BasicSpeed", 5f);
        _basicMaxHealth = RemoteSettings.GetFloat("Monster_BasicMaxHealth", 100f);
        _basicDamage = RemoteSettings.GetFloat("Monster_BasicDamage", 10f);
        // Comma-separated, one value per bot level starting at level 0.
        _botDamageCoefs = Helper.ReadDataFromStringToFloat(RemoteSettings.GetString("Bots_DamageCoefByLevel"));
    }

    public float GetBasicSpeed()
    {
        return _basicSpeed;
    }

    public float GetBasicMaxHealth()
    {
        return _basicMaxHealth;
    }

    public float GetBasicDamage()
    {
        return _basicDamage;
    }

    /// <summary>
    /// The coefficient for a bot level; 1 where the settings give none.
    /// </summary>
    public float GetBotDamageCoef(int level)
    {
        if (level >= _botDamageCoefs.Length || _botDamageCoefs[level] <= 0)
        {
            return 1f;
        }
        return _botDamageCoefs[level];
    }
}
