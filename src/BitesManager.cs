/*
 * Runs the player's bite attack on the nearest enemy and switches the scene between two object
 * sets by game mode. Start loads tuning values from remote settings and re-reads them on every
 * update event, then unsubscribes in OnDestroy. Update advances a cooldown timer, and a W press
 * calls BiteEnemy, which uses CheckEnemyBeside to pick a target from the enemies list kept by
 * AddEnemy and DeleteEnemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class BitesManager : MonoBehaviour
{
    public static BitesManager Link;

    public enum gameMode
    {
        SimpleFight,
        AddBites   
    }

    public gameMode GameMode;

    [Space]
    public Player player;
    public GameObject[] simpleGameMode;
    public GameObject[] biteGameMode;
    
    public List<Enemy> enemies = new List<Enemy>();

    private Animator animator;
    
    private float coefToBiteDamage;
    private float timeToNextHit;
    private float timerOfHits;
    public float delayDamageTimer;

    void Awake()
    {
        // Set in Awake so other components can reach this instance from their own Start.
        Link = this;
    }

    void Start()
    {
        timerOfHits = 0;
        GetValuesFromRS();
        RemoteSettings.Updated += GetValuesFromRS;

        // Each mode turns on its own object array and turns off the other one.
        if (GameMode == gameMode.SimpleFight)
        {
            ShowSimpleScene();
        }
        else
        {
            ShowBiteScene();
        }
    }

    void OnDestroy()
    {
        RemoteSettings.Updated -= GetValuesFromRS;
    }

    void ShowSimpleScene()
    {
        for (int i = 0; i < simpleGameMode.Length; i++)
        {
            simpleGameMode[i].SetActive(true);
        }

        for (int i = 0; i < biteGameMode.Length; i++)
        {
            biteGameMode[i].SetActive(false);
        }
    }

    void ShowBiteScene()
    {
        for (int i = 0; i < simpleGameMode.Length; i++)
        {
            simpleGameMode[i].SetActive(false);
        }

        for (int i = 0; i < biteGameMode.Length; i++)
        {
            biteGameMode[i].SetActive(true);
        }
    }

    void Update()
    {
        timerOfHits += Time.deltaTime;
        if(Input.GetKeyDown(KeyCode.W))
        {
            BiteEnemy();
        }
    }

    public void BiteEnemy()
    {
        // The timer resets on any attempt past the cooldown, so a bite that finds no enemy still
        // starts a new cooldown.
        if(timerOfHits >= timeToNextHit)
        {
            timerOfHits = 0;
            player.animationController.Shooting(player.Weapon.GetWeaponType());
            if(CheckEnemyBeside() == null)
            {
                return;
            }
            Enemy enemy = CheckEnemyBeside();
            float angleEnemy = enemy.bodyTransform.eulerAngles.y;
            float anglePlayer = player.bodyTransform.eulerAngles.y;
            // This is the raw yaw difference with no wrap: yaws 10 and 200 give 190, which is 10
            // from 180, so the two face each other and the first branch hits.
            float angleBetweenEnemyPlayer = Mathf.Abs(angleEnemy - anglePlayer);
            // This is the player's position in the enemy's local frame; z at or below zero means
            // the player is level with or behind the enemy's facing.
            float playerLocalZ = enemy.bodyTransform.InverseTransformPoint(player.bodyTransform.position).z;
            
            if(Mathf.Abs(angleBetweenEnemyPlayer - 180) <= 70)
            {
                // Damage is the player's improved damage divided by the remote coefficient, e.g.
                // 50 / 2 = 25.
                enemy.TakeDamage((player.GetDamageFromImprove() / coefToBiteDamage), player);
            }
            else if(playerLocalZ <= 0)
            {
                enemy.TakeDamage((player.GetDamageFromImprove() / coefToBiteDamage), player);
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    private Enemy CheckEnemyBeside()
    {
        if (enemies.Count == 0)
        {
            return null;
        }
        float distanceMostCloserEnemy = Vector3.Distance(player.bodyTransform.position, enemies[0].bodyTransform.position);
        Enemy mostCloserEnemy = enemies[0];
        // Strict less-than keeps the earlier enemy when distances are equal. Only an enemy closer
        // than 3 units is returned, otherwise null.
        for(int i = 0; i < enemies.Count; i++)
        {
            if(Vector3.Distance(player.bodyTransform.position, enemies[i].bodyTransform.position) < distanceMostCloserEnemy)
            {
                distanceMostCloserEnemy = Vector3.Distance(player.bodyTransform.position, enemies[i].bodyTransform.position);
                mostCloserEnemy = enemies[i];
            }
        }
        if(distanceMostCloserEnemy < 3f)
        {
            return mostCloserEnemy;
        }
        else
        {
            return null;
        }
        
    } 

    public void DeleteEnemy(Enemy enemy)
    {
        enemies.Remove(enemy);
    }

    public void AddEnemy(Enemy enemy)
    {
        enemies.Add(enemy);
    }

    void GetValuesFromRS()
    {
        coefToBiteDamage = RemoteSettings.GetFloat("coefToHitDamage");
        timeToNextHit = RemoteSettings.GetFloat("timeToNextHit");
        delayDamageTimer = RemoteSettings.GetFloat("delayDamageTimer");
        // A zero value becomes 1 so the damage division in BiteEnemy stays finite.
        if (coefToBiteDamage == 0)
        {
            coefToBiteDamage = 1f;
        }
    }
}
