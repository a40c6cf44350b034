using UnityEngine;

// Handles the fighting between monsters
public class MonstersFighting : MonoBehaviour
{

    /// <summary>
    /// Handler of flight between the player and a rival.
    /// </summary>
    /// <param name="player">Player.</param>
    /// <param name="enemy">Enemy.</param>
    public static void PlayerWithEnemy(Player player, Enemy enemy)
    {
        float enemyAngles = enemy.bodyTransform.eulerAngles.y; // powers of the opponent's rotation around Y axis
        float playerAngles = player.bodyTransform.eulerAngles.y; //stats of rotation around the Y axis of player
        // Raw difference of Y rotations without wrapping into 0–180, so 10° and 350° count as 340
        // apart.
        float diffangles = Mathf.Abs(enemyAngles - playerAngles); // the difference of angles

        // Opponent's and player's position on Z axis
        float zpos = enemy.bodyTransform.InverseTransformPoint(player.bodyTransform.position).z;

        //If player position and the enemy is not too different (different angles')
        if (Mathf.Abs(diffangles - 180) <= 70)
        {
            //if SimpleFight mode - then enemy take monster damage
            if (BitesManager.Link.GameMode == BitesManager.gameMode.SimpleFight)
            {
                // The player deals damage here only in SimpleFight mode; in AddBites the player bites
                // with the key (BitesManager.BiteEnemy), so bites here go only one way.
                enemy.TakeDamage(player.GetDamageFromImprove(), player);
            }

            //Если монстр не заморожен
            if (enemy.MonsterFreeze != FreezeStatus.StatusType.Freezed)
            {
                //Меняем DamageCoeficient монстра в зависимости от уровня монстра
                //Уровни хранятся в Remote (Firebase) lvl.CountBiteParam
                //Этот же коэф. коэф. пули (влияет на кол-во отпижженной энергии)
                //этот же коэф. может положительным (Акулы, Зомби Акулы)
                player.TakeDamage(enemy.GetDamageFromImprove() * enemy.GetOlderBotDamageCoef(), enemy);
                enemy.animationController.Shooting(enemy.Weapon.GetWeaponType());
            }
        }
        //Eсли dió позиция по оси Z выше нуля 
        else if (zpos >= 0 && enemy.MonsterFreeze != FreezeStatus.StatusType.Freezed)
        {
            player.TakeDamage(enemy.GetDamageFromImprove() * enemy.GetOlderBotDamageCoef(), enemy);
            enemy.animationController.Shooting(enemy.Weapon.GetWeaponType());
        }
        //Если SimpleFight и никто по игроку не попал - то игрок наносит урон
        else
            if (BitesManager.Link.GameMode == BitesManager.gameMode.SimpleFight)
            {
                enemy.TakeDamage(player.GetDamageFromImprove(), player);
            }
    }

    /// <summary>
    /// Handler of flight between the an enemy and another enemy.
    /// </summary>
    /// <param name="enemy1">First enemy.</param>
    /// <param name="enemy2">Another enemy.</param>
    public static void EnemyWithEnemy(Enemy enemy1, Enemy enemy2)
    {
        float myAngles = enemy1.bodyTransform.eulerAngles.y;
        float otherAngles = enemy2.bodyTransform.eulerAngles.y;
        float angleBetwenEnemies = Mathf.Abs(otherAngles - myAngles);

        // Opponent's and player's position on Z axis
        {
            float zpos = enemy1.bodyTransform.InverseTransformPoint(enemy2.bodyTransform.position).z;

            // Tighter window than player fights, 160–200° apart, and the other must be at least
            // 0.5 units ahead.
            if (Mathf.Abs(angleBetwenEnemies - 180) <= 20 && zpos >= 0.5f)
            {
                // Head-on: enemy2 bites enemy1; otherwise enemy1 bites whoever is ahead of it.
                // Exactly one side is hurt per call.
                enemy1.TakeDamage(enemy2.GetDamageFromImprove() * enemy2.GetOlderBotDamageCoef(), enemy2);
                enemy2.animationController.Shooting(enemy2.Weapon.GetWeaponType());
            }
            else if (zpos >= 0.5f)
            {
                enemy2.TakeDamage(enemy1.GetDamageFromImprove() * enemy1.GetOlderBotDamageCoef(), enemy1);
                enemy1.animationController.Shooting(enemy1.Weapon.GetWeaponType());
            }
        }
    }
}
