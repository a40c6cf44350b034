using UnityEngine;

/// <summary>
/// The current map; MapID indexes GameConstants.fieldWidth/fieldHeight.
/// </summary>
public class MapManager : MonoBehaviour
{
    public static MapManager Link;

    public int MapID = 0;

    void Awake()
    {
        Link = this;
    }
}
