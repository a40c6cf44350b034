using UnityEngine;

/// <summary>
/// The "rate the game" pop-up; this component sits on the pop-up itself.
/// </summary>
public class MarkController : MonoBehaviour
{
    public static MarkController Link;

    void Awake()
    {
        Link = this;
    }

    public void clickOnButClose()
    {
        gameObject.SetActive(false);
    }
}
