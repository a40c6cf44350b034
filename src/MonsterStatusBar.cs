using UnityEngine;

/// <summary>
/// The bar under a monster: a child with a FillSpriteRenderer shows the health share and the
/// child named "Icon" (SpriteRenderer) shows a status such as the slowing zone.
/// </summary>
public class MonsterStatusBar : MonoBehaviour, IStatusBar3D
{
    private FillSpriteRenderer _fill;
    private SpriteRenderer _icon;
    private Vector3 _iconStartPos;

    // turning icon
    private bool _isRotating;
    private Vector3 _pivotOffset;
    private float _degreesPerSecond;
    private float _rotateTimeLeft;
    private float _angle;

    void Awake()
    {
        _fill = GetComponentInChildren<FillSpriteRenderer>();
        _icon = transform.Find("Icon").GetComponent<SpriteRenderer>();
        _iconStartPos = _icon.transform.localPosition;
        _icon.gameObject.SetActive(false);
    }

    public void UpdateHealth(float health, float maxHealth)
    {
        _fill.Fill(health / maxHealth);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowIcon(Sprite icon)
    {
        _icon.sprite = icon;
        _icon.gameObject.SetActive(true);
    }

    public void HideIcon()
    {
        _icon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns the icon by angle degrees every period seconds about its pivot edge, count turns
    /// (-1: until StopRotateIcon); direction -1 turns clockwise, 1 counter-clockwise.
    /// </summary>
    public void RotateIcon(PivotType pivot, float angle, int count, int direction, float period)
    {
        // Left is the only pivot: the icon's left edge.
        _pivotOffset = new Vector3(-_icon.size.x / 2f, 0, 0);
        _degreesPerSecond = angle / period * (direction < 0 ? -1 : 1);
        _rotateTimeLeft = count < 0 ? float.MaxValue : count * period;
        _angle = 0;
        _isRotating = true;
    }

    public void StopRotateIcon()
    {
        _isRotating = false;
        SetIconAngle(0);
    }

    void Update()
    {
        if (!_isRotating)
        {
            return;
        }
        _rotateTimeLeft -= Time.deltaTime;
        if (_rotateTimeLeft <= 0)
        {
            StopRotateIcon();
            return;
        }
        SetIconAngle((_angle + _degreesPerSecond * Time.deltaTime) % 360f);
    }

    void SetIconAngle(float angle)
    {
        _angle = angle;
        Quaternion rot = Quaternion.Euler(0, 0, angle);
        // The pivot edge stays where it was: the centre moves around it.
        _icon.transform.localRotation = rot;
        _icon.transform.localPosition = _iconStartPos + _pivotOffset - rot * _pivotOffset;
    }
}
