using UnityEngine;

/// <summary>
/// An object a bot's behaviour can refer to (the monster a prey flees from).
/// </summary>
public interface IBehaviourObject
{
    Vector3 GetPosition();
}
