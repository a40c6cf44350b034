using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The field's traps: every ITrap among this object's children. PoolGigantWorms are the
/// fireworks; how many of them are used depends on the game mode.
/// </summary>
public class TrapsManager : MonoBehaviour
{
    public static TrapsManager Link;

    public List<TrapFirework> PoolGigantWorms = new List<TrapFirework>();

    private List<ITrap> _traps = new List<ITrap>();

    void Awake()
    {
        Link = this;
        foreach (ITrap trap in GetComponentsInChildren<ITrap>(true))
        {
            _traps.Add(trap);
            if (trap is TrapFirework)
            {
                PoolGigantWorms.Add((TrapFirework)trap);
            }
        }
    }

    /// <summary>
    /// Places every trap anew. The fireworks are hidden first: Spawn shows again only those the
    /// mode uses.
    /// </summary>
    public void SpawnTraps()
    {
        foreach (TrapFirework worm in PoolGigantWorms)
        {
            worm.gameObject.SetActive(false);
        }
        foreach (ITrap trap in _traps)
        {
            trap.Spawn();
        }
    }
}
