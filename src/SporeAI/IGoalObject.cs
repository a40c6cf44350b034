namespace SporeAI
{
    /// <summary>
    /// A place on the field that a bot may walk to (the healing spot).
    /// </summary>
    public interface IGoalObject
    {
    }
}
