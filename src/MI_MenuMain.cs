/*
 * Runs the main menu panel. Show re-parents the player model, turns on the menu cameras and music,
 * and sets the bonus chest's look from the daily reward state. It also updates the tips object and
 * counts shows toward the offer wall. The sound setting, nickname and clicked scene objects are
 * kept in PlayerPrefs. The settings and contacts buttons drive triggers on one animator, and
 * opening either panel also sends the hide trigger for the other if it is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MI_MenuMain : MonoBehaviour, IMenu
{
    public Camera SceneCamera;
    public GameObject[] PlayerMenuCamera;
    public GameObject objTips;

    public Image imgSoundSpr;
    public Sprite[] sprSound;

    public RewardUIController DailyRewardMenu;

    public InputField inptInputName;
    public Text txtPlayerNickNameField;

    public Transform parentForPlayer;

    public Animator animatorButtonsPanel;

    #region Monobehaviour
    private void Start()
    {
        updateSoundSprite();
        UpdateNickNameField();
    }

    private void Update()
    {
        // Fires the pulse event for both named elements on every frame while this object is
        // active.
        DelegatesManager.OnPulseUIElement("ButPlay");
        DelegatesManager.OnPulseUIElement("ClickText");
    }
    #endregion

    public void Show()
    {
        Debug.Log("2020----------MI_MenuMain-Show-");
        gameObject.SetActive(true);

        foreach (var camera in PlayerMenuCamera)
        {
            camera.SetActive(true);
        }

        AudioManager.Link.playMenuMusic();

        if (MI_Menu.Link.player != null)
        {
            // Resets the player's rotation and places it under parentForPlayer at the local origin
            // with unit scale.
            MI_Menu.Link.player.SetRotY(0.0f, 0);
            MI_Menu.Link.player.gameObject.transform.SetParent(parentForPlayer);
            MI_Menu.Link.player.gameObject.transform.localPosition = Vector3.zero;
            MI_Menu.Link.player.gameObject.transform.localScale = Vector3.one;
        }

        SceneCamera.gameObject.SetActive(true);

        if (BonusChestManager.Link != null)
        {
            if (DailyRewardController.Instance.CanRewardNow())
            {
                BonusChestManager.Link.SetVisualChestStatus(false);
            }
            else
            {
                BonusChestManager.Link.SetVisualChestStatus(true);
            }
        }

        UpdateTipsObjectStatus();

        // Counts shows; a missing key reads as 0. On the fifth show the offer wall opens and the
        // key is deleted, so the count starts over: shows 1 to 4 do nothing, 5 opens it, and 10
        // opens it again.
        PlayerPrefs.SetInt("OfferWall_ShowFreq", PlayerPrefs.GetInt("OfferWall_ShowFreq") + 1);
        if (PlayerPrefs.GetInt("OfferWall_ShowFreq") == 5)
        {
            MI_Menu.Link.OfferWall.Show();
            PlayerPrefs.DeleteKey("OfferWall_ShowFreq");
        }
    }

    public void Hide()
    {

        gameObject.SetActive(false);
        foreach (var camera in PlayerMenuCamera)
        {
            camera.SetActive(false);
        }

        SceneCamera.gameObject.SetActive(false);
    }

    public void ClickOnPlay()
    {
        // Calls the Android activity's ClickOnPlay method before the Game scene loads; the
        // activity is there only on an Android player.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call<string>("ClickOnPlay", 0);
                }
            }
        }
        // Loads the Game scene at once, without the countdown the game-mode menu uses.
        SceneManager.LoadScene("Game");
    }

    public void ClickOnChangeSoundSettings()
    {
        // A missing key reads as 0, so the first toggle turns sound on.
        if (PlayerPrefs.GetInt("Settings_Sound") == 1)
        {
            PlayerPrefs.SetInt("Settings_Sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Settings_Sound", 1);
        }
        updateSoundSprite();
    }

    public void updateSoundSprite()
    {
        // Only 1 means on; any other stored value, including a missing key, shows sprSound[1] and
        // turns sound off.
        if (PlayerPrefs.GetInt("Settings_Sound") == 1)
        {
            imgSoundSpr.sprite = sprSound[0];
            AudioManager.Link.onSound();
        }
        else
        {
            imgSoundSpr.sprite = sprSound[1];
            AudioManager.Link.offSound();
        }
    }

    public void ClickOnFacebookbutton()
    {
    }

    public void ClickOnMoreGames()
    {
    }

    public void ClickOnRateGame()
    {
    }

    public void ClickOnDailyReward()
    {
        // Does nothing while no daily reward is available.
        if(DailyRewardController.Instance.CanRewardNow())
        {
            Hide();
            MI_Menu.Link.OpenChest.Show();
        }
    } 

    public void ClickOnSettingsButton()
    {
        // Reads layer 0's current state. A settings click while the contacts panel shows also
        // triggers Contacts_Hide, and the contacts handler below mirrors this.
        if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Settings_Show"))
        {
            animatorButtonsPanel.SetTrigger("Settings_Hide");
        }
        else
        {
            animatorButtonsPanel.SetTrigger("Settings_Show");
            if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Contacts_Show"))
            {
                animatorButtonsPanel.SetTrigger("Contacts_Hide");
            }
        }
    }

    public void ClickOnContactsButton()
    {
        if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Contacts_Show"))
        {
            animatorButtonsPanel.SetTrigger("Contacts_Hide");
        }
        else
        {
            animatorButtonsPanel.SetTrigger("Contacts_Show");
            if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Settings_Show"))
            {
                animatorButtonsPanel.SetTrigger("Settings_Hide");
            }
        }
    }

    #region NickName
    public void ChangedNickName()
    {
        // Removes each character whose code is from 1040 to 1103. The i-- re-checks index i, which
        // now holds the following character: with two such characters at indexes 1 and 2, removing
        // the first steps back so the second is checked at index 1.
        for (int i = 0; i < inptInputName.text.Length; i++)
        {
            if ((inptInputName.text[i] >= 1040 && inptInputName.text[i] <= 1071) || (inptInputName.text[i] >= 1072 && inptInputName.text[i] <= 1103))
            {
                inptInputName.text = inptInputName.text.Remove(i, 1);
                i--;
            }
        }

        // Saved after filtering; UpdateNickNameField then reloads the text from PlayerPrefs.
        PlayerPrefs.SetString("Data_Name", inptInputName.text);

        UpdateNickNameField();
    }

    private void UpdateNickNameField()
    {
        // An empty stored name gives the input image a higher alpha than a set one.
        if (PlayerPrefs.GetString("Data_Name").Length < 1)
        {
            inptInputName.image.color = new Color(1, 1, 1, 0.78431374f);
        }
        else
        {
            inptInputName.image.color = new Color(1, 1, 1, 0.47058824f);
        }
        inptInputName.text = PlayerPrefs.GetString("Data_Name");
    }
    #endregion

    #region Tips

    private void UpdateTipsObjectStatus()
    {
        Debug.Log("2020----------MI_MenuMain-UpdateTipsObjectStatus-");
        int countClicked = 0;
        // Keys are built from enum names, such as ClickOnObj_Monster, so renaming a member changes
        // its key.
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>(); i++)
        {
            if (PlayerPrefs.GetInt("ClickOnObj_" + (eOutlineObjects)i) == 1)
            {
                countClicked++;
            }
        }

        // Tips hide only after every eOutlineObjects member has been clicked.
        if (countClicked == Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>())
        {
            objTips.SetActive(false);
        }
        else
        {
            objTips.SetActive(true);
        }
    }

    public void ClickOnSceneObject(int objectType)
    {
        Debug.Log("2020----------MI_MenuMain-ClickOnSceneObject----"+ objectType);
        // Out-of-range values are ignored; 2 marks ClickOnObj_Chest. The tips object is not
        // refreshed here, and the next Show picks up the change.
        if (objectType < 0 || objectType >= Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>())
        {
            return;
        }
        PlayerPrefs.SetInt("ClickOnObj_" + (eOutlineObjects)objectType, 1);
    }
    #endregion
    
    #region Inner Classes
    /// <summary>
    /// Serializable, so Unity can save and show its Outline array when this class is used as a
    /// field.
    /// </summary>
    [Serializable]
    public class OutlineArray
    {
        public cakeslice.Outline[] OutlineComponent;
    }

    /// <summary>
    /// Member names form the PlayerPrefs keys, and member order sets the ints ClickOnSceneObject
    /// accepts.
    /// </summary>
    public enum eOutlineObjects
    {
        Monster,
        LootboxStone,
        Chest
    }
    #endregion
}
