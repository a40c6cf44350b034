using UnityEngine;

/// <summary>
/// Объект пула с его радиусом
/// </summary>
public class structPoolObj
{

    public Transform transform;
    public Vector3 radius;
    /// <summary>
    /// The transform is held by reference, while radius is copied because Vector3 is a value type.
    /// </summary>
    public structPoolObj(Transform transform, Vector3 radius)
    {
        this.transform = transform;
        this.radius = radius;
    }
}
