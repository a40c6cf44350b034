using UnityEngine;

/// <summary>
/// An object a bot's behaviour can refer to (the monster a prey flees from or a bot follows).
/// </summary>
public interface IBehaviourObject
{
    Vector3 GetPosition();

    GameObject GetGameObject();

    Transform GetTransform();
}
