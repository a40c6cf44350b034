/// <summary>
/// What killed or hurt a monster: a monster or a trap.
/// </summary>
public interface IDamageReason
{
    string GetDamageReason();

    string GetDamagerName();
}
