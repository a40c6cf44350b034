/*
 * Holds the list MI_StoreUI.FillDrums supplies, draws it into a fixed set of slots and tracks
 * which entry is actual and whether it is selected. Tapping a slot tries the element on the menu
 * player (skin slot or displayed weapon) and raises the GameInterfaceDelegates events. Turning or
 * deselecting undoes the try-on from the player's saved choice. Ownership, wearing, lock state and
 * loot-box card discounts are worked out per entry from the player's Skin, WeaponData, Abilities
 * and LootboxData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of elements of one store tab. Elements[i] shows dataElement[i]. A tapped element is
/// selected and tried on; turning moves the actual element without selecting it.
/// </summary>
public class StoreDrum : MonoBehaviour
{
    // Numbers fixed by casts from MonsterSkinElement.eElementStatus and Abilities.AbilityStatus.
    public enum eElementStatus
    {
        NotBought = 0,
        Bought = 1
    }

    /// <summary>
    /// Fixed slots: when the list is shorter the extra slots are hidden, and when it is longer only
    /// the first Elements.Length entries are drawn.
    /// </summary>
    public DrumElement[] Elements;

    public List<IDrumElement> dataElement = new List<IDrumElement>();

    private int _actualElement;
    private bool _selected;

    /// <summary>
    /// Called by MI_StoreUI.FillDrums; keeps the actual element and the selection.
    /// </summary>
    public void SetElements(List<IDrumElement> elements)
    {
        dataElement = elements;
        // The actual index is reset only when it falls past the end of a shorter list.
        if (_actualElement >= dataElement.Count)
            _actualElement = 0;
        UpdateElements();
    }

    // Button of slot i.
    public void ClickOnElement(int index)
    {
        // A tap on an empty slot is ignored.
        if (index >= dataElement.Count)
            return;

        // The previous try-on is undone before the new one, so only one element is tried on at a
        // time.
        if (_selected)
            DeselectTryOnElement(_actualElement);

        _actualElement = index;
        _selected = true;
        TryOn(index);
        // Both events fire after the try-on, selected first then changed; Turn raises only
        // changed.
        GameInterfaceDelegates.OnDrumSelectedElement(this);
        GameInterfaceDelegates.OnDrumChangedElement(this);
    }

    // Arrow buttons: step -1 or 1.
    public void Turn(int step)
    {
        if (dataElement.Count == 0)
            return;
        if (_selected)
            DeselectTryOnElement(_actualElement);

        // No wrap: with 5 entries and the actual at 4, step 1 stays at 4, yet the changed event
        // still fires.
        _actualElement = Mathf.Clamp(_actualElement + step, 0, dataElement.Count - 1);
        GameInterfaceDelegates.OnDrumChangedElement(this);
    }

    public void DeselectTryOnElement(int index)
    {
        // The undo reads dataElement at this index, so pass the index that was tried on.
        UndoTryOn(index);
        _selected = false;
        GameInterfaceDelegates.OnDrumDeselectedElement(this);
    }

    public int GetActualSelectElement()
    {
        return _actualElement;
    }

    public bool IsSelectedAnyElement()
    {
        return _selected;
    }

    public bool IsElementBought(int index)
    {
        MonsterSkinElement skin = dataElement[index] as MonsterSkinElement;
        // Skins are checked against the player's saved skin; other kinds rely on their own
        // GetStatus.
        if (skin != null)
            return GetPlayer().Skin.IsElementBought(skin.PartType, skin.Category, skin.Type, skin.Identifier);

        return dataElement[index].GetStatus() == eElementStatus.Bought;
    }

    public bool IsElementWeared(int index)
    {
        Player player = GetPlayer();
        IDrumElement element = dataElement[index];

        MonsterSkinElement skin = element as MonsterSkinElement;
        if (skin != null)
        {
            ActiveMonsterSkinElement worn = GetWornSkinElement(player, skin.PartType);
            // A null worn slot means nothing is worn there.
            return worn != null && worn.SkinCategory == skin.Category && worn.SkinType == skin.Type && worn.SkinIndex == skin.Identifier;
        }

        Weapons.WeaponType weapon = element as Weapons.WeaponType;
        if (weapon != null)
        {
            Weapons.WeaponType selected = player.WeaponData.GetSelectedWeapon();
            return selected.Type == weapon.Type && selected.ViewID == weapon.ViewID;
        }

        AbilitiesElement ability = element as AbilitiesElement;
        // An ability counts as worn only when it is bought and also the selected one.
        if (ability != null)
            return ability.GetStatus() == eElementStatus.Bought && player.Abilities.GetSelectedAbility() == ability.Type;

        return false;
    }

    /// <summary>
    /// Available when every earlier element is owned: bought, worn (the start kit) or free (a
    /// weapon's first view).
    /// </summary>
    public bool IsElementAvailable(int index)
    {
        // Example: index 3 is available only if entries 0, 1 and 2 are each bought, worn or cost
        // no DNA.
        for (int i = 0; i < index; i++)
        {
            if (!IsElementBought(i) && !IsElementWeared(i) && dataElement[i].GetDNACost() > 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// DNA price of the actual element less its loot-box discount (cards / 10 of the price).
    /// </summary>
    public int GetDNACostActualSelectedElement()
    {
        int cost = dataElement[_actualElement].GetDNACost();
        float discount = GetDiscountCards(_actualElement) / 10f;
        // Example: cost 300 with 2 cards gives 0.2, so 300 - 60 = 240.
        return Mathf.RoundToInt(cost - (cost * discount));
    }

    private int GetDiscountCards(int index)
    {
        Player player = GetPlayer();

        MonsterSkinElement skin = dataElement[index] as MonsterSkinElement;
        if (skin != null)
            return player.LootboxData.GetSkinElementDiscount(skin.PartType, new ActiveMonsterSkinElement(skin.Category, skin.Type, skin.Identifier));

        Weapons.WeaponType weapon = dataElement[index] as Weapons.WeaponType;
        if (weapon != null)
            return player.LootboxData.GetWeaponDiscount(weapon.Type, weapon.ViewID);

        // Elements other than skins and weapons get no cards.
        return 0;
    }

    private void TryOn(int index)
    {
        Player player = GetPlayer();

        MonsterSkinElement skin = dataElement[index] as MonsterSkinElement;
        if (skin != null)
        {
            // The tried-on part goes in the slot for its kind, then the skin is redrawn.
            player.Skin.TryOnSkinElement[(int)skin.PartType] = new ActiveMonsterSkinElement(skin.Category, skin.Type, skin.Identifier);
            player.Skin.UpdateSkin(false);
        }

        Weapons.WeaponType weapon = dataElement[index] as Weapons.WeaponType;
        // Only the displayed weapon changes; the saved choice in WeaponData stays for UndoTryOn to
        // restore.
        if (weapon != null)
            player.Weapon.ChangeWeaponType(weapon.Type, weapon.ViewID);
    }

    private void UndoTryOn(int index)
    {
        // An emptied drum has nothing tried on.
        if (index >= dataElement.Count)
            return;
        Player player = GetPlayer();

        MonsterSkinElement skin = dataElement[index] as MonsterSkinElement;
        if (skin != null)
        {
            // SkinIndex -1 = nothing tried on in this slot.
            player.Skin.TryOnSkinElement[(int)skin.PartType] = new ActiveMonsterSkinElement(skin.Category, skin.Type, -1);
            player.Skin.UpdateSkin(false);
        }

        if (dataElement[index] is Weapons.WeaponType)
        {
            Weapons.WeaponType saved = player.WeaponData.GetSelectedWeapon();
            player.Weapon.ChangeWeaponType(saved.Type, saved.ViewID);
        }
    }

    private void UpdateElements()
    {
        for (int i = 0; i < Elements.Length; i++)
        {
            DrumElement slot = Elements[i];
            // Slots past the end of the list are hidden and skipped.
            slot.obj.SetActive(i < dataElement.Count);
            if (i >= dataElement.Count)
                continue;

            slot.img.sprite = dataElement[i].GetIcon();
            bool available = IsElementAvailable(i);
            slot.objActived.SetActive(available);
            slot.objLocked.SetActive(!available);

            int cards = GetDiscountCards(i);
            // Cards show only on elements not yet bought; 2 cards read as "-20%".
            slot.objCards.SetActive(cards > 0 && !IsElementBought(i));
            slot.txtCardsCount.text = cards + "/" + LootboxData.MaxDiscountCard;
            slot.txtDiscount.text = "-" + (cards * 10) + "%";
        }
    }

    private static ActiveMonsterSkinElement GetWornSkinElement(Player player, MonsterSkin.eSkinElement part)
    {
        switch (part)
        {
            case MonsterSkin.eSkinElement.ForeLimbs:
                return player.Skin.GetForeLimbsIndex();
            case MonsterSkin.eSkinElement.Body:
                return player.Skin.GetBodyIndex();
            case MonsterSkin.eSkinElement.HindLimbs:
                return player.Skin.GetHindLimbsIndex();
            default:
                // Any other part kind reads the Misc slot.
                return player.Skin.GetMiscIndex();
        }
    }

    private static Player GetPlayer()
    {
        // The store's player; every ownership and try-on check in this class goes through it.
        return MI_Menu.Link.Store.Player;
    }
}
