/// <summary>
/// Wall-clock time for cooldowns kept in PlayerPrefs.
/// </summary>
public static class TimeManager
{
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static int GetUnixTime()
    {
        return (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
