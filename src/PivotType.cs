/// <summary>
/// Edge of a status-bar icon that stays in place while the icon turns.
/// </summary>
public enum PivotType
{
    Left
}
