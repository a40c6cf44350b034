using UnityEngine;

/// <summary>
/// An object moved by StandartPhysics.Motion.
/// </summary>
public interface IStandartPhysics
{
    Transform GetTransform();

    Rigidbody GetRigidbody();
}
