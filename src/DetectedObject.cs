using UnityEngine;

/// <summary>
/// An object found in an area, with its distance from the area's centre.
/// </summary>
public class DetectedObject
{
    public GameObject gameObject;
    public float distance;
}
