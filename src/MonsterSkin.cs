/*
 * Tracks which catalogue skin part each body slot of a monster wears or is trying on, draws the
 * chosen meshes and materials, and records ownership. ActiveMonsterSkinElement names a catalogue
 * entry by category, type and index; MonsterSkin keeps a worn array and a try-on array of four
 * such entries, one per slot. Putting a part on replaces the worn entry, saves it for the player
 * and calls UpdateSkin, which redraws the three renderers and refreshes max health. Ownership
 * checks, store status and random part generation all walk the PrefabsMonsterSkin catalogue
 * through ForEachElement and share one PlayerPrefs key format.
 */
using System;
using UnityEngine;

/// <summary>
/// Result of GenerateRandomSkinElement: the catalogue entry and the body slot it fills.
/// </summary>
public class GeneratedSkinElement
{
    public ActiveMonsterSkinElement element;
    public MonsterSkin.eSkinElement partType;
}

[Serializable]
public class ActiveMonsterSkinElement
{
    public MonsterSkin.eSkinCategory SkinCategory;
    public MonsterSkin.eSkinType SkinType;
    public int SkinIndex;

    /// <summary>
    /// Both enums have a single member, so this is their zero value; the all-zero triple matches
    /// the fallback string used when worn parts are read.
    /// </summary>
    public ActiveMonsterSkinElement()
    {
        SkinCategory = MonsterSkin.eSkinCategory.Organic;
        SkinType = MonsterSkin.eSkinType.Type1;
        SkinIndex = 0;
    }

    public ActiveMonsterSkinElement(MonsterSkin.eSkinCategory category, MonsterSkin.eSkinType type, int index)
    {
        this.SkinCategory = category;
        this.SkinType = type;
        this.SkinIndex = index;
    }
}

/// <summary>
/// The skin parts a monster wears and tries on. For the player, the owned and worn parts are
/// kept in PlayerPrefs; the start kit (PrefabsMonsterSkin.GetStartKitElement) is always owned.
/// A try-on slot with SkinIndex -1 holds nothing.
/// </summary>
public class MonsterSkin
{
    /// <summary>
    /// The numeric values index the four-slot arrays. Misc has a slot but no renderer, and neither
    /// the catalogue walk nor mesh drawing visits it.
    /// </summary>
    public enum eSkinElement
    {
        ForeLimbs,
        Body,
        HindLimbs,
        Misc
    }

    public enum eSkinCategory
    {
        Organic
    }

    public enum eSkinType
    {
        Type1
    }

    /// <summary>
    /// Same order as ImproveParams.ImproveParamTypes.
    /// </summary>
    public enum ImpactParams
    {
        MaxHealth,
        Damage,
        Speed
    }

    public SkinnedMeshRenderer Body;
    public SkinnedMeshRenderer ForeLimbs;
    public SkinnedMeshRenderer HindLimbs;

    /// <summary>
    /// Indexed by eSkinElement.
    /// </summary>
    public ActiveMonsterSkinElement[] TryOnSkinElement = new ActiveMonsterSkinElement[4];

    /// <summary>
    /// Parallel to TryOnSkinElement; holds what the Get...Index methods return and what drawing
    /// falls back to when nothing is tried on.
    /// </summary>
    private ActiveMonsterSkinElement[] _worn = new ActiveMonsterSkinElement[4];
    private Monster _owner;
    /// <summary>
    /// Decides persistence: for other monsters, worn parts live only in memory.
    /// </summary>
    private bool _isPlayer;

    /// <summary>
    /// The renderer search includes inactive children; a part with no matching renderer leaves its
    /// field null.
    /// </summary>
    public MonsterSkin(Monster owner)
    {
        _owner = owner;
        _isPlayer = owner is Player;
        // The body renderers are the monster's descendants named after their part.
        foreach (SkinnedMeshRenderer renderer in owner.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            if (renderer.name == "Body")
                Body = renderer;
            else if (renderer.name == "ForeLimbs")
                ForeLimbs = renderer;
            else if (renderer.name == "HindLimbs")
                HindLimbs = renderer;
        }

        // Covers all four slots, Misc included.
        for (int i = 0; i < _worn.Length; i++)
        {
            TryOnSkinElement[i] = new ActiveMonsterSkinElement(eSkinCategory.Organic, eSkinType.Type1, -1);
            // Default: the start kit, Organic Type1 index 0.
            _worn[i] = new ActiveMonsterSkinElement();
            if (_isPlayer)
            {
                // The key uses the enum name, such as Skin_Worn_Body; the three numbers are
                // category, type and index, in the order PutOn writes them, so "0,0,2" means
                // Organic, Type1, index 2.
                int[] saved = Helper.ReadDataFromStringToInt(PlayerPrefs.GetString("Skin_Worn_" + (eSkinElement)i, "0,0,0"));
                _worn[i] = new ActiveMonsterSkinElement((eSkinCategory)saved[0], (eSkinType)saved[1], saved[2]);
            }
        }
    }

    public ActiveMonsterSkinElement GetForeLimbsIndex()
    {
        return _worn[(int)eSkinElement.ForeLimbs];
    }

    public ActiveMonsterSkinElement GetBodyIndex()
    {
        return _worn[(int)eSkinElement.Body];
    }

    public ActiveMonsterSkinElement GetHindLimbsIndex()
    {
        return _worn[(int)eSkinElement.HindLimbs];
    }

    public ActiveMonsterSkinElement GetMiscIndex()
    {
        return _worn[(int)eSkinElement.Misc];
    }

    public void PutOnForeLimbs(eSkinCategory category, eSkinType type, int index)
    {
        PutOn(eSkinElement.ForeLimbs, category, type, index);
    }

    public void PutOnBody(eSkinCategory category, eSkinType type, int index)
    {
        PutOn(eSkinElement.Body, category, type, index);
    }

    public void PutOnHindLimbs(eSkinCategory category, eSkinType type, int index)
    {
        PutOn(eSkinElement.HindLimbs, category, type, index);
    }

    public void PutOnMisc(eSkinCategory category, eSkinType type, int index)
    {
        PutOn(eSkinElement.Misc, category, type, index);
    }

    /// <summary>
    /// The steps run in order: record the part, save it for the player, then redraw and refresh max
    /// health.
    /// </summary>
    private void PutOn(eSkinElement part, eSkinCategory category, eSkinType type, int index)
    {
        _worn[(int)part] = new ActiveMonsterSkinElement(category, type, index);
        if (_isPlayer)
        {
            PlayerPrefs.SetString("Skin_Worn_" + part, (int)category + "," + (int)type + "," + index);
        }
        UpdateSkin(true);
    }

    /// <summary>
    /// Sum of one impact over the three given parts.
    /// </summary>
    public int GetImpactParam(ImpactParams param, ActiveMonsterSkinElement foreLimbs, ActiveMonsterSkinElement body, ActiveMonsterSkinElement hindLimbs)
    {
        // Each part is looked up in the catalogue by its own slot; Misc is not counted.
        return GetImpact(param, eSkinElement.ForeLimbs, foreLimbs)
            + GetImpact(param, eSkinElement.Body, body)
            + GetImpact(param, eSkinElement.HindLimbs, hindLimbs);
    }

    /// <summary>
    /// Any param other than MaxHealth or Damage falls through to Speed.
    /// </summary>
    private static int GetImpact(ImpactParams param, eSkinElement part, ActiveMonsterSkinElement el)
    {
        MonsterSkinElement element = PrefabsMonsterSkin.Link.GetElement(el.SkinCategory, el.SkinType, part, el.SkinIndex);
        if (param == ImpactParams.MaxHealth)
            return element.MaxHealthImpact;
        if (param == ImpactParams.Damage)
            return element.DamageImpact;
        return element.SpeedImpact;
    }

    /// <summary>
    /// Puts the tried-on part, or else the worn one, on each body renderer; with
    /// updateMonsterBody the monster's max health follows the worn parts too.
    /// </summary>
    public void UpdateSkin(bool updateMonsterBody)
    {
        SetPartMesh(ForeLimbs, eSkinElement.ForeLimbs);
        SetPartMesh(Body, eSkinElement.Body);
        SetPartMesh(HindLimbs, eSkinElement.HindLimbs);

        // Only MaxHealth changes; Health stays as it is until the next SetHealth clamps it.
        if (updateMonsterBody)
        {
            _owner.SetMaxHealth(_owner.GetMaxHealthFromImprove());
        }
    }

    private void SetPartMesh(SkinnedMeshRenderer renderer, eSkinElement part)
    {
        // A try-on index other than -1 wins: try-on index 3 shows part 3, while -1 shows the worn
        // part.
        ActiveMonsterSkinElement el = TryOnSkinElement[(int)part].SkinIndex != -1 ? TryOnSkinElement[(int)part] : _worn[(int)part];
        MonsterSkinElement element = PrefabsMonsterSkin.Link.GetElement(el.SkinCategory, el.SkinType, part, el.SkinIndex);
        renderer.sharedMesh = element.Mesh;
        renderer.material = element.Material;
    }

    public void GiveSkinElement(MonsterSkinElement element)
    {
        // Writes the bought flag under the element's own identity whatever the owner is, and
        // updates its status in place.
        PlayerPrefs.SetInt(FormatBoughtPrefsName(element.PartType, element.Category, element.Type, element.Identifier), 1);
        element.Status = MonsterSkinElement.eElementStatus.Bought;
    }

    public bool IsElementBought(eSkinElement part, eSkinCategory category, eSkinType type, int index)
    {
        // The start kit counts as bought even without a saved flag.
        return IsOwned(part, category, type, index);
    }

    /// <summary>
    /// Marks the catalogue's parts as bought or not, for the store's drums.
    /// </summary>
    public void UpdateElementsStatus()
    {
        // Every visited catalogue element ends up either Bought or None.
        ForEachElement((part, c, t, i, element) =>
            element.Status = IsOwned(part, c, t, i) ? MonsterSkinElement.eElementStatus.Bought : MonsterSkinElement.eElementStatus.None);
    }

    /// <summary>
    /// A random sellable part the player does not own yet; element is null when none is left.
    /// </summary>
    public static GeneratedSkinElement GenerateRandomSkinElement()
    {
        // Candidates are collected first so that each unowned part has the same chance.
        var candidates = new System.Collections.Generic.List<GeneratedSkinElement>();
        ForEachElement((part, c, t, i, element) =>
        {
            // Sellable parts only: a mesh and a DNA price, as PrefabsMonsterSkin.CountAvailableToBuy counts them.
            if (element.Mesh != null && element.CostDNA > 0 && !IsOwned(part, c, t, i))
            {
                candidates.Add(new GeneratedSkinElement { element = new ActiveMonsterSkinElement(c, t, i), partType = part });
            }
        });

        if (candidates.Count == 0)
        {
            return new GeneratedSkinElement();
        }
        // The int overload of Random.Range excludes the upper bound, so the index stays within the
        // list.
        return candidates[UnityEngine.Random.Range(0, candidates.Count)];
    }

    private static bool IsOwned(eSkinElement part, eSkinCategory category, eSkinType type, int index)
    {
        // The start kit is checked before the saved flag; a missing key reads as 0, so the part
        // counts as not owned.
        MonsterSkinElement startKit = PrefabsMonsterSkin.Link.GetStartKitElement(part);
        if (startKit.Category == category && startKit.Type == type && startKit.Identifier == index)
        {
            return true;
        }
        return PlayerPrefs.GetInt(FormatBoughtPrefsName(part, category, type, index)) == 1;
    }

    /// <summary>
    /// Visits every fore limb, body and hind limb of the catalogue.
    /// </summary>
    private static void ForEachElement(System.Action<eSkinElement, eSkinCategory, eSkinType, int, MonsterSkinElement> visit)
    {
        // Category and type indexes are cast straight to the enums, and the element's array
        // position serves as its index in lookups and keys.
        MonsterSkinCategory[] skin = PrefabsMonsterSkin.Link.Skin;
        for (int c = 0; c < skin.Length; c++)
        {
            for (int t = 0; t < skin[c].TypeElement.Length; t++)
            {
                // The bound stops at HindLimbs, so only ForeLimbs, Body and HindLimbs are walked.
                for (int p = 0; p <= (int)eSkinElement.HindLimbs; p++)
                {
                    eSkinElement part = (eSkinElement)p;
                    MonsterSkinElement[] elements = part == eSkinElement.ForeLimbs ? skin[c].TypeElement[t].ForeLimbs
                        : part == eSkinElement.Body ? skin[c].TypeElement[t].Body : skin[c].TypeElement[t].HindLimbs;
                    for (int i = 0; i < elements.Length; i++)
                    {
                        visit(part, (eSkinCategory)c, (eSkinType)t, i, elements[i]);
                    }
                }
            }
        }
    }

    private static string FormatBoughtPrefsName(eSkinElement part, eSkinCategory category, eSkinType type, int index)
    {
        // For example, Body, Organic, Type1 and index 2 give Skin_Bought_Body_Organic_Type1_2.
        return "Skin_Bought_" + part + "_" + category + "_" + type + "_" + index;
    }
}
