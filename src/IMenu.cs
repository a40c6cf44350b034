/// <summary>
/// A menu screen that MI_Menu shows and hides.
/// </summary>
public interface IMenu
{
    void Show();
    void Hide();
}
