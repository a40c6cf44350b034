/*
 * Fills the store's drums with elements for the chosen tab and writes the stat texts around them.
 * FillDrums builds the element list (skin parts from PrefabsMonsterSkin, every view of each gun
 * from WeaponsManager, abilities and satellites after their statuses are refreshed for the player)
 * and hands it to the tab's drum. The Accept methods read the drum's actual element and show,
 * through MI_MenuStore's difference helpers, how each stat would change;
 * FormatSkinParamsImpactText colours the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's drum panels and texts: stat values, the selected element's stat changes, the
/// ability description and the BUY/USE/PLAY button.
/// </summary>
public class MI_StoreUI : MonoBehaviour
{
    [System.Serializable]
    public class DrumPanel
    {
        public GameObject DrumTabPanel;
        public Image DrumButton;
        // AllSkinElements: one drum per eSubSkinTab page; other tabs: one drum.
        public StoreDrum[] Drum;
    }

    // Indexed by MI_MenuStore.eDrumTab.
    public DrumPanel[] PanelDrums;

    public Sprite sprActiveButton;
    public Sprite sprActiveInButton;

    public Text txtButton;
    // Current values, indexed by ImproveParams.ImproveParamTypes.
    public Text[] txtParams;
    // Change made by the selected element, indexed by MonsterSkin.ImpactParams.
    public Text[] txtParamsImpact;
    public Text txtAbilityDescription;

    public void FillDrums(MI_MenuStore.eDrumTab tab)
    {
        MI_MenuStore store = MI_Menu.Link.Store;
        Player player = store.Player;
        int drumID = 0;
        List<IDrumElement> elements;

        switch (tab)
        {
            case MI_MenuStore.eDrumTab.AllSkinElements:
                // Only this tab has several drums: the sub-tab picks both the drum and the part
                // kind, so eSubSkinTab must list its pages in eSkinElement order.
                drumID = (int)store.ActualSubSkinTab;
                elements = GetSkinElements(player, (MonsterSkin.eSkinElement)drumID);
                break;
            case MI_MenuStore.eDrumTab.Hats:
                elements = GetSkinElements(player, MonsterSkin.eSkinElement.ForeLimbs);
                break;
            case MI_MenuStore.eDrumTab.Bodies:
                elements = GetSkinElements(player, MonsterSkin.eSkinElement.Body);
                break;
            case MI_MenuStore.eDrumTab.Clothes:
                elements = GetSkinElements(player, MonsterSkin.eSkinElement.HindLimbs);
                break;
            case MI_MenuStore.eDrumTab.Misc:
                elements = GetSkinElements(player, MonsterSkin.eSkinElement.Misc);
                break;
            case MI_MenuStore.eDrumTab.Weapons:
                elements = GetWeapons();
                break;
            case MI_MenuStore.eDrumTab.Abilities:
                // Statuses are refreshed first so each element's GetStatus matches what the player
                // owns.
                PrefabsAbilities.Link.UpdateAbilitiesStatus(player);
                elements = PrefabsAbilities.Link.GetMonsterAbilities();
                break;
            default:
                // Every tab not listed above lands here and shows satellites.
                PrefabsSatellites.Link.UpdateSatellitesStatus(player);
                elements = PrefabsSatellites.Link.GetMonsterSatellites();
                break;
        }

        // drumID stays 0 for single-drum tabs.
        PanelDrums[(int)tab].Drum[drumID].SetElements(elements);
    }

    // Every part of one kind, category by category, type by type, index by index.
    private List<IDrumElement> GetSkinElements(Player player, MonsterSkin.eSkinElement part)
    {
        List<IDrumElement> ret = new List<IDrumElement>();
        // Drum order follows the prefab lists, and StoreDrum.IsElementAvailable locks later
        // entries by that order.
        foreach (MonsterSkinCategory category in PrefabsMonsterSkin.Link.Skin)
        {
            foreach (MonsterSkinTypeElement type in category.TypeElement)
            {
                // Misc is the starting choice, so any part kind other than the three named ones
                // reads the Misc array.
                MonsterSkinElement[] parts = type.Misc;
                if (part == MonsterSkin.eSkinElement.ForeLimbs)
                    parts = type.ForeLimbs;
                else if (part == MonsterSkin.eSkinElement.Body)
                    parts = type.Body;
                else if (part == MonsterSkin.eSkinElement.HindLimbs)
                    parts = type.HindLimbs;

                foreach (MonsterSkinElement element in parts)
                {
                    // The status is written on the element objects held in PrefabsMonsterSkin, so
                    // it stays on them until the next fill.
                    element.Status = player.Skin.IsElementBought(part, element.Category, element.Type, element.Identifier)
                        ? MonsterSkinElement.eElementStatus.Bought : MonsterSkinElement.eElementStatus.None;
                    ret.Add(element);
                }
            }
        }
        return ret;
    }

    private List<IDrumElement> GetWeapons()
    {
        List<IDrumElement> ret = new List<IDrumElement>();
        foreach (Weapons.WeaponsManager.Gun gun in Weapons.WeaponsManager.Link.Guns)
        {
            // One entry per mesh: a gun with 3 meshes yields views 0, 1 and 2.
            for (int view = 0; view < gun.Mesh.Length; view++)
                ret.Add(new Weapons.WeaponType(gun.Type, view));
        }
        return ret;
    }

    public void SetButtonText(string text)
    {
        txtButton.text = text;
    }

    /// <summary>
    /// Base value plus upgrades, worn skin and weapon, for each stat.
    /// </summary>
    public void UpdateAllTextSkinParams()
    {
        Player player = MI_Menu.Link.Store.Player;
        // Index i is cast to the stat type, so txtParams must follow ImproveParamTypes order.
        for (int i = 0; i < txtParams.Length; i++)
        {
            ImproveParams.ImproveParamTypes type = (ImproveParams.ImproveParamTypes)i;
            float value = player.ImproveParam.GetBasicValueForImprove(type) + player.ImproveParam.GetImproveValue(type);
            // One decimal: 12.345 shows as 12.3.
            txtParams[i].text = System.Math.Round(value, 1).ToString();
        }
    }

    /// <summary>
    /// Stat changes of a selected weapon: worn skin plus that weapon against what is worn now.
    /// </summary>
    public void AcceptTextSkinAndWeaponsParamsImpact(StoreDrum drum)
    {
        Weapons.WeaponType weapon = drum.dataElement[drum.GetActualSelectElement()] as Weapons.WeaponType;
        // A non-weapon element leaves the impact texts as they are.
        if (weapon == null)
            return;

        Player player = MI_Menu.Link.Store.Player;
        for (int i = 0; i < txtParamsImpact.Length; i++)
        {
            MonsterSkin.ImpactParams param = (MonsterSkin.ImpactParams)i;
            // The worn skin slots plus the candidate weapon give each stat's total, which is
            // passed to GetSkinElementDifferenceParams for display.
            int impact = player.Skin.GetImpactParam(param, player.Skin.GetForeLimbsIndex(), player.Skin.GetBodyIndex(), player.Skin.GetHindLimbsIndex())
                + player.Weapon.GetImpactParam(param, (int)weapon.Type, weapon.ViewID);
            // i serves as both ImpactParams and ImproveParamTypes, so the two enums must share
            // order.
            FormatSkinParamsImpactText(ref txtParamsImpact[i], MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)i, impact));
        }
    }

    /// <summary>
    /// Stat changes of a selected skin part in place of the worn one (Misc parts change nothing).
    /// </summary>
    public void AcceptTextSkinParamsImpact(StoreDrum drum)
    {
        MonsterSkinElement skin = drum.dataElement[drum.GetActualSelectElement()] as MonsterSkinElement;
        if (skin == null)
            return;

        int[] impacts = MI_Menu.Link.Store.GetSkinElementImpacts(skin);
        // A null impact array clears every text.
        if (impacts == null)
        {
            ResetSkinParamsImpactText();
            return;
        }
        // impacts must hold at least as many entries as txtParamsImpact.
        for (int i = 0; i < txtParamsImpact.Length; i++)
            FormatSkinParamsImpactText(ref txtParamsImpact[i], MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)i, impacts[i]));
    }

    public void ResetSkinParamsImpactText()
    {
        foreach (Text text in txtParamsImpact)
            text.text = string.Empty;
    }

    /// <summary>
    /// "+1.5" in green, "-1.5" in red, nothing for no change.
    /// </summary>
    public void FormatSkinParamsImpactText(ref Text text, float value)
    {
        // Rounding comes before the sign test: 0.04 shows nothing, -0.06 shows -0.1 in red.
        float rounded = (float)System.Math.Round(value, 1);
        if (rounded > 0)
        {
            text.text = "+" + rounded;
            text.color = new Color(0f, 0.6f, 0f, 1f);
        }
        else if (rounded < 0)
        {
            text.text = rounded.ToString();
            text.color = new Color(0.8f, 0f, 0f, 1f);
        }
        else
        {
            // The colour is left as it was; an empty text shows none.
            text.text = string.Empty;
        }
    }

    public void AcceptTextAbilityDescription(StoreDrum drum)
    {
        // A direct cast: call this only for the abilities drum, since any other element throws
        // InvalidCastException.
        AbilitiesElement ability = (AbilitiesElement)drum.dataElement[drum.GetActualSelectElement()];
        int type = (int)ability.Type;
        // Reads both timing tables by the ability's enum value.
        txtAbilityDescription.text = ability.Type + "\nActs " + Abilities.AbilityInActiveTime[type] + " s, recharges in "
            + Abilities.AbilityTimeOfAction[type] + " s\nCost: " + ability.CostDNA + " DNA";
    }
}
