/*
 * Shows the player's active buffs as elements indexed by buff ID. Activation, deactivation and
 * time-update events drive ShowBuff, HideBuff and FillBuff, each of which ignores monsters that
 * are not the Player. The panel height is recalculated whenever elements are shown or hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuffs : MonoBehaviour 
{
    public RectTransform BuffPanel;
    public GameObject[] Element;
    public Image[] ElementFill;

    void Awake()
    {
        GameInterfaceDelegates.OnBuffActivated += ShowBuff;
        GameInterfaceDelegates.OnBuffDeactivated += HideBuff;
        GameInterfaceDelegates.OnBuffUpdateTime += FillBuff;

        // All elements start hidden, and null slots are skipped.
        foreach (GameObject it in Element)
        {
            if (it != null)
            {
                it.SetActive(false);
            }
        }

        AutoSizeBuffsPanel();
    }

    void OnDestroy()
    {
        GameInterfaceDelegates.OnBuffActivated -= ShowBuff;
        GameInterfaceDelegates.OnBuffDeactivated -= HideBuff;
        GameInterfaceDelegates.OnBuffUpdateTime -= FillBuff;
    }

    public void ShowBuff(Monster Monster, int buffID)
    {
        if (!(Monster is Player))
        {
            return;
        }
        if (Element[buffID] != null)
        {
            Element[buffID].SetActive(true);
            // A newly shown buff starts with a full 1/1 fill.
            FillBuff(Monster, buffID, 1, 1);
        }
        AutoSizeBuffsPanel();
    }

    public void HideBuff(Monster Monster, int buffID)
    {
        if (!(Monster is Player))
        {
            return;
        }
        if (Element[buffID] == null)
        {
            return;
        }
        Element[buffID].SetActive(false);
        AutoSizeBuffsPanel();
    }

    public void FillBuff(Monster Monster, int buffID, float value, float duration)
    {
        if (!(Monster is Player))
        {
            return;
        }
        if (ElementFill[buffID] == null)
        {
            return;
        }
        // A value of 3 and a duration of 6 give a fill of 0.5.
        ElementFill[buffID].fillAmount = value/duration;
    }

    public void AutoSizeBuffsPanel()
    {
        // The height leaves one extra 65-unit row, so two active buffs give 65 * 3 = 195.
        BuffPanel.sizeDelta = new Vector2(58.7f, 65.0f * (countActiveBuffs() + 1));
    }

    int countActiveBuffs()
    {
        int count = 0;
        // The loop runs to Buffs.MAX_COUNT_BUFFS, so Element must have at least that many entries.
        for (int i = 0; i < Buffs.MAX_COUNT_BUFFS; i++)
        {
            if (Element[i] == null)
            {
                continue;
            }

            if (Element[i].activeSelf == true)
            {
                count++;
            }
        }
        return count;
    }
}
