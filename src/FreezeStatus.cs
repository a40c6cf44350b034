/// <summary>
/// Holds the freeze state of a monster; a new monster is not frozen (value 0).
/// </summary>
public static class FreezeStatus
{
    public enum StatusType
    {
        UnFreezed,
        Freezed
    }
}
