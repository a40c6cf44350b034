using UnityEngine;

/// <summary>
/// Something that a SporeAI.Handler steers: prey (WalkingFood) and bots (Enemy).
/// </summary>
public interface ISporeAIController
{
    Transform GetTransform();

    /// <summary>
    /// One frame's step; direction is a unit vector on XZ (zero stands still).
    /// </summary>
    void Move(Vector3 direction);

    bool IsCanMove();
}
