using UnityEngine;

/// <summary>
/// A piece of food. The first living monster that touches it eats it: health for anyone, DNA
/// for the player (counted like prey: WalkingFood.BaseOnCollisionEnter).
/// </summary>
public class Food : MonoBehaviour
{
    internal int RewardDNA;
    // Seconds until it disappears; 0 = it stays until eaten.
    internal float LifeTime;
    // The cemetery zone it lies in, if any.
    internal TrapDebuffDamage Zone;

    void Update()
    {
        if (LifeTime > 0)
        {
            LifeTime -= Time.deltaTime;
            if (LifeTime <= 0)
            {
                Remove();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!gameObject.activeSelf || (other.tag != "Player" && other.tag != "Enemy"))
        {
            return;
        }
        Monster monster = other.GetComponent<Monster>();
        if (monster == null || monster.MonsterStatus != Monster.eMonsterStatus.Alive)
        {
            return;
        }

        // Health: a fixed amount plus a percentage of max health, both from remote settings.
        monster.AddHealth(RemoteSettingHelper.Link.GetStaticHPperFood() + monster.GetMaxHealth() * RemoteSettingHelper.Link.GetPercentHPperFood() / 100f);

        if (monster is Player)
        {
            GiveDNA((Player)monster);
        }

        DelegatesManager.OnMonsterEatFood(this);
        if (monster is Player)
        {
            DelegatesManager.OnPlayerEatFood();
        }
        Remove();
    }

    void GiveDNA(Player player)
    {
        GameMode.eGameMode mode = GameMode.Link.GetGameMode();
        // Doubled by the Double DNA buff or ability, four times with both (as prey).
        int mult = 1;
        if (player.Buffs.IsBuffActive(Buffs.BuffsType.Double_dna))
        {
            mult = 2;
        }
        if (player.Abilities.IsNowUsedAbility(Abilities.eType.Double_DNA))
        {
            mult = mult > 1 ? 4 : 2;
        }
        int dna = RewardDNA * mult;
        // Classic adds to the stored total; every mode counts the round's DNA.
        if (mode == GameMode.eGameMode.Classic)
        {
            player.PlayerData.AddPlayerDNA(dna);
        }
        PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + dna);
        PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + dna);
        if (mode != GameMode.eGameMode.Classic)
        {
            GameInterfaceDelegates.OnDNAUpdated.Invoke();
        }

        if (mode == GameMode.eGameMode.Scavenger
            && PlayerPrefs.GetInt("Data_GotDNAperRound") >= GameModeManager.Link.ActualNeedMoneyForWinScavengerMode())
        {
            GameModeManager.Link.OnPlayerWin("You win! You get " + PlayerPrefs.GetInt("Data_GotDNAperRound") * 2 + " DNA");
        }
    }

    /// <summary>
    /// Takes the food off the field.
    /// </summary>
    public void Remove()
    {
        if (Zone != null)
        {
            Zone.FoodInZone.Remove(this);
        }
        FoodManager.Link.OnFoodRemoved(this);
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
