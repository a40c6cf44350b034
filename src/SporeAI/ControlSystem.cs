namespace SporeAI
{
    /// <summary>
    /// How a controller is moved; StandartPhysics is StandartPhysics.Motion.
    /// </summary>
    public enum ControlSystem
    {
        StandartPhysics
    }
}
