/*
 * Declares the game's events as public static delegate fields. Any code can raise or subscribe to
 * them through the class name without an instance, and every subscriber shares the one field. No
 * member here uses the MonoBehaviour base.
 */
using UnityEngine;

public class DelegatesManager : MonoBehaviour {

	/// <summary>
	/// The first five events start as null. Raising one with no subscriber throws
	/// NullReferenceException, so check it for null or invoke it with ?. first.
	/// </summary>
	public delegate void D_OnMonsterDeath(Monster monster, IDamageReason killer);
	public static D_OnMonsterDeath OnMonsterDeath;

	public delegate void D_OnMonsterKillMonster(Monster attacker, Monster victim);
	public static D_OnMonsterKillMonster OnMonsterKillMonster;

	public delegate void D_FreezeAllEnemy();
	public static D_FreezeAllEnemy OnEnemyFreeze;

	public delegate void D_UnFreezeMonster(Monster monster);
	public static D_UnFreezeMonster OnMonsterUnFreezed;

	/// <summary>
	/// D_VoidAndWithoutParams is shared by OnNewGameStarted and the parameterless player and
	/// lootbox events below, so one handler method can be attached to any of them.
	/// </summary>
	public delegate void D_VoidAndWithoutParams();
	public static D_VoidAndWithoutParams OnNewGameStarted;

	public delegate void D_OnPlayerReceivedAchievement(Achievement.eType Achiev, int level);
	/// <summary>
	/// From here on each event starts with an empty anonymous handler. Raising it with no
	/// subscribers does nothing instead of throwing, and -= of other handlers still leaves it
	/// non-null.
	/// </summary>
	public static D_OnPlayerReceivedAchievement OnPlayerReceivedAchievement = delegate {};

	public delegate void D_OnAchievementDataChanged(Achievement.eType Achiev);
	public static D_OnAchievementDataChanged OnAchievementDataChanged = delegate {};

	public delegate void D_OnPlayerBoughtSkinElement(MonsterSkinElement element);
	public static D_OnPlayerBoughtSkinElement OnPlayerBoughtSkinElement = delegate {};

	public static D_VoidAndWithoutParams OnPlayerCompletedQuest = delegate {};

	public static D_VoidAndWithoutParams OnPlayerEatFood = delegate {};

	public delegate void D_OnMonsterEatFood(Food food);
	public static D_OnMonsterEatFood OnMonsterEatFood = delegate {};

	public delegate void D_VoidAndIntParam(int value);
	public static D_VoidAndIntParam OnPlayerBoughtInAppPurchase = delegate {};

	public static D_VoidAndWithoutParams OnPlayerWatchedRewardedVideo = delegate {};

	public delegate void D_OnPlayerWinInGameMode(GameMode.eGameMode mode);
	public static D_OnPlayerWinInGameMode OnPlayerWinInGameMode = delegate {};

	public delegate void D_OnPlayerImproveMonsterParams(ImproveParams.ImproveParamTypes type);
	public static D_OnPlayerImproveMonsterParams OnPlayerImproveMonsterParams = delegate {};

	public static D_VoidAndWithoutParams OnPlayerUseAbility = delegate {};

	public static D_VoidAndWithoutParams OnPlayerTakeBuffBonus = delegate {};

	public static D_VoidAndWithoutParams OnPlayerOpenedBonusChest = delegate {};

	/// <summary>
	/// The victim comes first and the attacker second, the reverse of the order in
	/// D_OnMonsterKillMonster.
	/// </summary>
	public delegate void D_OnMonsterTakeDamage(Monster victim, Monster attacker, int damage);
	public static D_OnMonsterTakeDamage OnMonsterTakeDamage = delegate {};

	public static D_VoidAndWithoutParams OnPlayerRecovered = delegate {};

	public delegate void D_OnPlayerExchangeCurrency(int dna, int lvlpoints);
	public static D_OnPlayerExchangeCurrency OnPlayerExchangeCurrency = delegate {};

	public delegate void D_OnPlayerReceivedLootbox(LootboxManager.eType lootType);
	public static D_OnPlayerReceivedLootbox OnPlayerReceivedLootbox = delegate {};

	public static D_VoidAndWithoutParams OnLootboxIconPulsed = delegate {};

	public delegate void D_VoidAndStringParam(string value);
	public static D_VoidAndStringParam OnPulseUIElement = delegate {};

}
