/// <summary>
/// What the movement system drives on an animated object.
/// </summary>
public interface IAnimationController
{
    void Move(float speed, bool status);
}
