/// <summary>
/// Fixed values of the game.
/// </summary>
public static class GameConstants
{
    // Minutes between two rewarded videos in the store.
    public const int AdsRewardLimitTime = 30;

    // Prey and bots are placed at least this far from the player.
    public const float DistanceEnemySpawnRegardingPlayer = 20f;

    // Round lengths in seconds.
    public const float DurationSurviveMode = 60f;
    public const float DurationScavengerMode = 60f;

    // Seconds a dead player waits on the Scavenger recovery screen.
    public const float ScavengerRecoverTime = 10f;

    // Seconds an end-of-round ad offer stays on screen.
    public const float TimeToHideEndRoundAdsButton = 5f;

    // Size of each map's field around the origin, indexed by MapManager.MapID: the land where random
    // points fall, short of the Game scene's water (from z 34) by more than a monster's radius.
    public static int[] fieldWidth = { 64 };
    public static int[] fieldHeight = { 64 };

    // Sizes of PrefabsMonsterSkin.Skin: categories, types per category, parts per type.
    public const int FORM_COUNT_CATEGORIES = 1;
    public const int FORM_COUNT_TYPES_IN_CATEGORY = 1;
    public const int FORM_COUNT_ELEMENTS_IN_TYPE = 3;

    /// <summary>
    /// How many fireworks (TrapFirework.Id 0..n-1) are on the field in a mode.
    /// </summary>
    public static int GameMode_CountWorms(GameMode.eGameMode mode)
    {
        if (mode == GameMode.eGameMode.Survive)
        {
            return 3;
        }
        return 2;
    }
}
