/*
 * Main-menu controller that exposes itself through the static Link set in Awake. In Start it finds
 * the Player, refreshes its skin, registers six menu panels in eMenu order, shows and hides each
 * one once, then shows the main menu. It also enables ads, disables banner ads for the session
 * when a stored flag matches, and deactivates several named objects under MainMenuInterface.
 */
using System.Collections.Generic;
using UnityEngine;

public class MI_Menu : MonoBehaviour
{
    /// <summary>
    /// The last MI_Menu to run Awake is the one left in Link.
    /// </summary>
    public static MI_Menu Link { get; private set; }

    public MI_UIElements UI;
    public MI_MenuMain Main;
    public MI_MenuStore Store;
    public MI_MenuAchievements Achievements;
    public MI_MenuOpenLootbox OpenLootbox;
    public MI_MenuOpenChest OpenChest;
    public MI_MenuGameMode GameMode;
    public MI_StoreCurrencyExchange StoreExchangeCurrency;
    public MI_MenuOfferWall OfferWall;
    public Player player;

    /// <summary>
    /// The values index AllMenu, so the Add calls in Start must keep this order.
    /// </summary>
    public enum eMenu
    {
        Main,
        Store,
        Achievements,
        GameModeMenu,
        OpenLootbox,
        OpenChest
    }

    public List<IMenu> AllMenu = new List<IMenu>();

    private void Awake()
    {
        Link = this;
    }
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        player.Skin.UpdateSkin(updateMonsterBody: false);

        AllMenu.Add(Main);
        AllMenu.Add(Store);
        AllMenu.Add(Achievements);
        AllMenu.Add(GameMode);
        AllMenu.Add(OpenLootbox);
        AllMenu.Add(OpenChest);

        // Each panel is activated and then hidden, leaving all of them hidden before the main menu
        // is shown.
        LoadAllMenu();

        if (player == null)
        {
            Debug.LogError("Player not found");
        }

        AllMenu[(int)eMenu.Main].Show();
		AdsManager.Instance.EnabledAds(AdsManager.AdType.ALL);
        // Banner ads are disabled for the session only when Data_NoAds holds this exact value; any
        // other value, including 0 for a missing key, keeps them on.
        if (PlayerPrefs.GetInt("Data_NoAds") == 315)
        {
            AdsManager.Instance.DisableAds(AdsManager.AdType.Banner, AdsManager.PeriodType.Session, new System.TimeSpan(0));
        }

        // Each lookup walks a fixed path by name and throws if any object on that path is missing.
        GameObject.Find("MainMenuInterface").transform.Find("Logo").gameObject.SetActive(false);
        GameObject.Find("MainMenuInterface").transform.Find("ButtonsPanel").Find("SettingsPanel").Find("NoAdsBut").gameObject.SetActive(false);
        GameObject.Find("MainMenuInterface").transform.Find("ButtonsPanel").Find("ContactsPanel").Find("RateTheGame").gameObject.SetActive(false);
        GameObject.Find("MainMenuInterface").transform.Find("ButtonsPanel").Find("ContactsPanel").Find("MoreGames").gameObject.SetActive(false);
        GameObject.Find("MainMenuInterface").transform.Find("ButtonsPanel").Find("ContactsPanel").Find("Contacts").gameObject.SetActive(false);
    }

    public void LoadAllMenu()
    {
        foreach (IMenu it in AllMenu)
        {
            it.Show();
            it.Hide();
        }
    }

    public void HideAllMenu()
    {
        foreach (IMenu it in AllMenu)
        {
            it.Hide();
        }
    }
}
