/*
 * Holds one skin type's elements in four arrays; PrefabsMonsterSkin.GetElement picks an array by
 * eSkinElement and then indexes it.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSkinTypeElement 
{
	public string TypeElementName;
	public MonsterSkinElement[] Body;
	public MonsterSkinElement[] ForeLimbs;
	public MonsterSkinElement[] HindLimbs;
	public MonsterSkinElement[] Misc;
}
