using UnityEngine;

/// <summary>
/// Game analytics events; here they are written to the log.
/// </summary>
public class Analytics : MonoBehaviour
{
    public static Analytics Link;

    void Awake()
    {
        Link = this;
    }

    public void SelectGameMode(string mode)
    {
        Debug.Log("[Analytics] SelectGameMode: " + mode);
    }
}
