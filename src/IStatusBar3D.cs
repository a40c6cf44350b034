using UnityEngine;

/// <summary>
/// The bar shown under a monster: health and one status icon.
/// </summary>
public interface IStatusBar3D
{
    void UpdateHealth(float health, float maxHealth);

    void Show();

    void Hide();

    void ShowIcon(Sprite icon);

    void HideIcon();

    void RotateIcon(PivotType pivot, float angle, int count, int direction, float period);

    void StopRotateIcon();
}
