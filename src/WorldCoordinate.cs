/// <summary>
/// Short constants naming world (0) and local (1) coordinate spaces.
/// </summary>
public class WorldCoordinate
{
	public const short World = 0;
	public const short Local = 1;
}
