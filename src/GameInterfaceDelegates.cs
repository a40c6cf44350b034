/// <summary>
/// Interface events. Every field starts with an empty handler, so invoking one with no
/// subscriber is safe.
/// </summary>
public static class GameInterfaceDelegates
{
    public delegate void D_Void();
    public delegate void D_Int(int value);
    public delegate void D_Drum(StoreDrum drum);
    public delegate void D_Buff(Monster monster, int buffID);
    public delegate void D_BuffTime(Monster monster, int buffID, float value, float duration);

    // The player's DNA or level points changed.
    public static D_Void OnDNAUpdated = delegate { };
    public static D_Void OnLVLUpdated = delegate { };

    // Seconds left in a Survive or Scavenger round.
    public static D_Int OnGameModeTimerUpdate = delegate { };

    // Store drums.
    public static D_Drum OnDrumSelectedElement = delegate { };
    public static D_Drum OnDrumDeselectedElement = delegate { };
    public static D_Drum OnDrumChangedElement = delegate { };

    // Buffs of a monster, by buff id (Buffs.BuffsType).
    public static D_Buff OnBuffActivated = delegate { };
    public static D_Buff OnBuffDeactivated = delegate { };
    public static D_BuffTime OnBuffUpdateTime = delegate { };
}
