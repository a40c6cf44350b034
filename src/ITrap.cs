/// <summary>
/// A trap on the field; TrapsManager places every trap through Spawn at a new game.
/// </summary>
public interface ITrap
{
    void Spawn();
}
