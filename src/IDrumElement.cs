using UnityEngine;

/// <summary>
/// One element of a store drum: skin part, weapon, ability or satellite.
/// </summary>
public interface IDrumElement
{
    Sprite GetIcon();
    int GetDNACost();
    int GetLVLPointsCost();
    StoreDrum.eElementStatus GetStatus();
}
