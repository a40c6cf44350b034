using System;
using UnityEngine;

/// <summary>
/// Pairs a chosen skin element with the body part it applies to.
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
    /// Default is Organic, Type1, index 0.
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
