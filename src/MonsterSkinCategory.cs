/*
 * A serializable skin category: a name plus its skin types, which PrefabsMonsterSkin indexes by
 * eSkinType.
 */
using UnityEngine;


[System.Serializable]
public class MonsterSkinCategory
{
	public string TypeName;	
	public MonsterSkinTypeElement[] TypeElement;
}
