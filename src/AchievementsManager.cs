/*
 * Turns DelegatesManager events into achievement progress and serves each achievement's display
 * data (name, icon, description). Handlers subscribe in OnEnable and unsubscribe in OnDisable.
 * Combat events carry the Player involved and add to its AchievementData directly, while
 * player-only events go through AddProgress, which finds the tagged player object. Each event adds
 * one step, except damage, which adds the damage dealt, and in-app purchases, which add the
 * event's value. The static Link is set in Awake and read by AchievementData to get each level's
 * targets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements list (entry i is Achievement.eType i) and the counting of the player's
/// progress from the DelegatesManager events.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
    public static AchievementsManager Link;

    /// <summary>
    /// Entry i must describe Achievement.eType i; AchievementData and the getters here index it by
    /// the enum's value.
    /// </summary>
    public List<Achievement> Achievements = new List<Achievement>();

    private Player _player;

    private void Awake()
    {
        // The last instance to awaken overwrites this; AchievementData reads level targets through
        // it.
        Link = this;
    }

    public string GetName(Achievement.eType achiev)
    {
        // Underscores in enum names become spaces: Treasure_hunter shows as Treasure hunter.
        return achiev.ToString().Replace('_', ' ');
    }

    public Sprite GetIcon(Achievement.eType achiev)
    {
        return Achievements[(int)achiev].Icon;
    }

    /// <summary>
    /// The description with the target value of the given level put in its {0}.
    /// </summary>
    public string GetDescription(Achievement.eType achiev, int level)
    {
        Achievement achievement = Achievements[(int)achiev];
        // level must be below the count of LevelValue; e.g. a description "Kill {0} monsters" with
        // LevelValue[1] = 50 reads "Kill 50 monsters".
        return string.Format(achievement.Description, achievement.LevelValue[level]);
    }

    // The scene's player; found again when the kept one is gone (a new scene).
    private Player GetPlayer()
    {
        // Unity's == null is also true for a destroyed component, so a player from an unloaded
        // scene triggers a new lookup.
        if (_player == null)
        {
            GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
            if (playerObject != null)
            {
                _player = playerObject.GetComponent<Player>();
            }
        }
        return _player;
    }

    private void AddProgress(Achievement.eType achiev, int value)
    {
        Player player = GetPlayer();
        // With no tagged player in the scene the event counts for nothing.
        if (player != null)
        {
            player.AchievementData.AddProgress(achiev, value);
        }
    }

    #region Events
    private void OnMonsterKillMonster(Monster attacker, Monster victim)
    {
        // Only kills made by the player count; David also needs a victim with more MaxHealth than
        // the player, e.g. 150 against 100.
        if (attacker is Player)
        {
            ((Player)attacker).AchievementData.AddProgress(Achievement.eType.Exterminator, 1);
            if (victim.MaxHealth > attacker.MaxHealth)
            {
                ((Player)attacker).AchievementData.AddProgress(Achievement.eType.David, 1);
            }
        }
    }

    private void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        // Only the player's own death counts, and only when a killer is known.
        if (!(monster is Player) || killer == null)
        {
            return;
        }
        // A monster killer is checked before the name; other killers are matched by their damager
        // name.
        if (killer is Monster)
        {
            ((Player)monster).AchievementData.AddProgress(Achievement.eType.Scapegoat, 1);
        }
        else if (killer.GetDamagerName() == "Firework")
        {
            ((Player)monster).AchievementData.AddProgress(Achievement.eType.Victim_of_firework, 1);
        }
    }

    private void OnMonsterTakeDamage(Monster victim, Monster attacker, int damage)
    {
        // Both checks run, so a hit counts as Masochist for a victim player and as Sadist for an
        // attacking player, each by the damage amount.
        if (victim is Player)
        {
            ((Player)victim).AchievementData.AddProgress(Achievement.eType.Masochist, damage);
        }
        if (attacker is Player)
        {
            ((Player)attacker).AchievementData.AddProgress(Achievement.eType.Sadist, damage);
        }
    }

    private void OnPlayerBoughtSkinElement(MonsterSkinElement element)
    {
        AddProgress(Achievement.eType.Monstercrafter, 1);
    }

    private void OnPlayerCompletedQuest()
    {
        AddProgress(Achievement.eType.Executor, 1);
    }

    private void OnPlayerEatFood()
    {
        AddProgress(Achievement.eType.Devourer, 1);
    }

    // The value grows with the purchase's size (1 for a small pack, 4 for a large one).
    private void OnPlayerBoughtInAppPurchase(int value)
    {
        AddProgress(Achievement.eType.Fan, value);
    }

    private void OnPlayerWatchedRewardedVideo()
    {
        AddProgress(Achievement.eType.Watcher, 1);
    }

    private void OnPlayerImproveMonsterParams(ImproveParams.ImproveParamTypes type)
    {
        // Only these three stat types count; any other type adds nothing.
        switch (type)
        {
            case ImproveParams.ImproveParamTypes.Speed:
                AddProgress(Achievement.eType.Sprinter, 1);
                break;
            case ImproveParams.ImproveParamTypes.MaxHealth:
                AddProgress(Achievement.eType.Athlete, 1);
                break;
            case ImproveParams.ImproveParamTypes.Damage:
                AddProgress(Achievement.eType.Wrestler, 1);
                break;
        }
    }

    private void OnPlayerUseAbility()
    {
        AddProgress(Achievement.eType.Virtuoso, 1);
    }

    private void OnPlayerOpenedBonusChest()
    {
        AddProgress(Achievement.eType.Treasure_hunter, 1);
    }

    private void OnPlayerRecovered()
    {
        AddProgress(Achievement.eType.Undying, 1);
    }

    /// <summary>
    /// One step per exchange; the amounts exchanged are not used.
    /// </summary>
    private void OnPlayerExchangeCurrency(int dna, int lvlpoints)
    {
        AddProgress(Achievement.eType.Trader, 1);
    }
    #endregion

    #region Subscribe methods
    private void OnEnable()
    {
        // Each += here has a matching -= in OnDisable; adding an event means adding both, or a
        // disabled manager keeps receiving it.
        DelegatesManager.OnMonsterKillMonster += OnMonsterKillMonster;
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
        DelegatesManager.OnMonsterTakeDamage += OnMonsterTakeDamage;
        DelegatesManager.OnPlayerBoughtSkinElement += OnPlayerBoughtSkinElement;
        DelegatesManager.OnPlayerCompletedQuest += OnPlayerCompletedQuest;
        DelegatesManager.OnPlayerEatFood += OnPlayerEatFood;
        DelegatesManager.OnPlayerBoughtInAppPurchase += OnPlayerBoughtInAppPurchase;
        DelegatesManager.OnPlayerWatchedRewardedVideo += OnPlayerWatchedRewardedVideo;
        DelegatesManager.OnPlayerImproveMonsterParams += OnPlayerImproveMonsterParams;
        DelegatesManager.OnPlayerUseAbility += OnPlayerUseAbility;
        DelegatesManager.OnPlayerOpenedBonusChest += OnPlayerOpenedBonusChest;
        DelegatesManager.OnPlayerRecovered += OnPlayerRecovered;
        DelegatesManager.OnPlayerExchangeCurrency += OnPlayerExchangeCurrency;
    }

    private void OnDisable()
    {
        DelegatesManager.OnMonsterKillMonster -= OnMonsterKillMonster;
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
        DelegatesManager.OnMonsterTakeDamage -= OnMonsterTakeDamage;
        DelegatesManager.OnPlayerBoughtSkinElement -= OnPlayerBoughtSkinElement;
        DelegatesManager.OnPlayerCompletedQuest -= OnPlayerCompletedQuest;
        DelegatesManager.OnPlayerEatFood -= OnPlayerEatFood;
        DelegatesManager.OnPlayerBoughtInAppPurchase -= OnPlayerBoughtInAppPurchase;
        DelegatesManager.OnPlayerWatchedRewardedVideo -= OnPlayerWatchedRewardedVideo;
        DelegatesManager.OnPlayerImproveMonsterParams -= OnPlayerImproveMonsterParams;
        DelegatesManager.OnPlayerUseAbility -= OnPlayerUseAbility;
        DelegatesManager.OnPlayerOpenedBonusChest -= OnPlayerOpenedBonusChest;
        DelegatesManager.OnPlayerRecovered -= OnPlayerRecovered;
        DelegatesManager.OnPlayerExchangeCurrency -= OnPlayerExchangeCurrency;
    }
    #endregion
}
