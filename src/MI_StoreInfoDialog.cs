/*
 * Shows a message with optional OK and Cancel buttons and, on OK, carries out the purchase the
 * store has staged. The dialog keeps only the kind from Show; the item to buy is read from
 * MI_Menu.Link.Store when OK is pressed. A purchase checks the player's currency, deducts it,
 * grants the item and refreshes the store's stat texts; skins and stat upgrades also raise the
 * DelegatesManager event that AchievementsManager counts.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// The store's confirmation/notice dialog. Kind 1 buys MI_MenuStore.ActualWannaBuyElement, kind 3
/// buys a level of MI_MenuStore.ActualWannaBuyImproParams, kind 2 is a notice.
/// </summary>
public class MI_StoreInfoDialog : MonoBehaviour
{
    public TextMeshProUGUI txtMessage;
    public GameObject butOK;
    public GameObject butCancel;

    private int _type;

    public void Show(string text, int type, bool showOK, bool showCancel)
    {
        // Kept for ClickOnOK; any kind other than 1 or 3 makes OK just close.
        _type = type;
        txtMessage.text = text;
        butOK.SetActive(showOK);
        butCancel.SetActive(showCancel);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void ClickOnOK()
    {
        // Hidden first, so the dialog is closed even when the purchase returns early.
        Hide();
        if (_type == 1)
            BuyElement();
        else if (_type == 3)
            BuyImproveParams();
    }

    public void ClickOnCancel()
    {
        Hide();
    }

    private void BuyElement()
    {
        MI_MenuStore store = MI_Menu.Link.Store;
        Player player = store.Player;

        AbilitiesElement ability = store.ActualWannaBuyElement as AbilitiesElement;
        // The staged element is tried against each kind with as; only the matching branch acts.
        if (ability != null)
        {
            // Not enough DNA ends the method before the UI refresh and drum deselect below.
            if (player.PlayerData.GetPlayerDNA() < ability.CostDNA)
                return;
            player.PlayerData.AddPlayerDNA(-ability.CostDNA);
            player.Abilities.BuyAbility(ability.Type);
            player.Abilities.SelectAbility(ability.Type);
            AudioManager.Link.playShopBuy();
        }

        Weapons.WeaponType weapon = store.ActualWannaBuyElement as Weapons.WeaponType;
        if (weapon != null)
            player.WeaponData.Buy(weapon.Type, weapon.ViewID);

        MonsterSkinElement skin = store.ActualWannaBuyElement as MonsterSkinElement;
        if (skin != null)
        {
            // Same price as the store asked: CostDNA less the loot-box discount.
            float discount = player.LootboxData.GetSkinElementDiscountMul(skin.PartType, new ActiveMonsterSkinElement(skin.Category, skin.Type, skin.Identifier));
            // Example: CostDNA 200 with a multiplier of 0.3 gives 200 - 60 = 140.
            int price = Mathf.RoundToInt(skin.CostDNA - (skin.CostDNA * discount));
            if (player.PlayerData.GetPlayerDNA() < price)
                return;

            player.PlayerData.AddPlayerDNA(-price);
            player.Skin.GiveSkinElement(skin);
            PutOn(player, skin);
            // AchievementsManager counts this as one Monstercrafter step.
            DelegatesManager.OnPlayerBoughtSkinElement(skin);
            AudioManager.Link.playShopBuy();
        }

        store.UI.UpdateAllTextSkinParams();
        // Refills the drums and drops the try-on: the bought element is now worn (PLAY).
        store.DeselectActualDrumElement();
    }

    private void PutOn(Player player, MonsterSkinElement skin)
    {
        // Any part kind other than ForeLimbs, Body and HindLimbs goes to the Misc slot.
        switch (skin.PartType)
        {
            case MonsterSkin.eSkinElement.ForeLimbs:
                player.Skin.PutOnForeLimbs(skin.Category, skin.Type, skin.Identifier);
                break;
            case MonsterSkin.eSkinElement.Body:
                player.Skin.PutOnBody(skin.Category, skin.Type, skin.Identifier);
                break;
            case MonsterSkin.eSkinElement.HindLimbs:
                player.Skin.PutOnHindLimbs(skin.Category, skin.Type, skin.Identifier);
                break;
            default:
                player.Skin.PutOnMisc(skin.Category, skin.Type, skin.Identifier);
                break;
        }
    }

    private void BuyImproveParams()
    {
        MI_MenuStore store = MI_Menu.Link.Store;
        Player player = store.Player;
        int cost = player.ImproveParam.ImproveParamCost;
        // Upgrades cost level points, not DNA; the cost is read before Improve runs.
        if (player.PlayerData.GetPlayerLVLPoints() < cost)
            return;

        player.PlayerData.AddLVLPoints(-cost);
        player.ImproveParam.Improve(store.ActualWannaBuyImproParams);
        // AchievementsManager turns this into Sprinter, Athlete or Wrestler progress by stat.
        DelegatesManager.OnPlayerImproveMonsterParams(store.ActualWannaBuyImproParams);
        AudioManager.Link.playShopBuy();
        store.UI.UpdateAllTextSkinParams();
    }
}
