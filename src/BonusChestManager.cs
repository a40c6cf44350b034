/*
 * Shows the bonus chest in the main menu: other code sets the animator's IsOpened flag through the
 * static Link, and each frame the timer text is hidden while the daily reward can be claimed, and
 * otherwise shows the time left.
 */
using System;
using TMPro;
using UnityEngine;

public class BonusChestManager : MonoBehaviour
{
    public static BonusChestManager Link { get; private set; }

    public Animator animatorMainMenu;
    public TextMeshPro textChestTimer;

    void Awake()
    {
        Link = this;
    }

    public void SetVisualChestStatus(bool isOpened)
    {
        animatorMainMenu.SetBool("IsOpened", isOpened);
    }

    void Update()
    {
        if (DailyRewardController.Instance != null)
        {
            if (DailyRewardController.Instance.CanRewardNow())
            {
                textChestTimer.gameObject.SetActive(false);
            }
            else
            {
                TimeSpan time = DailyRewardController.Instance.TimeUntilReward;
                textChestTimer.gameObject.SetActive(true);
                // Hours is the 0–23 component of the TimeSpan, so whole days are not shown; a wait
                // of 1 h 5 min 9 s reads 01:05:09.
                textChestTimer.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
            }
        }
    }
}
