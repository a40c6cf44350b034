/*
 * Places game objects at random points on the field so they do not overlap blocking objects and
 * stay away from the player and the map centre. SpawnObject re-rolls positions, using
 * IsObjectHitOtherObject to test overlaps and the distance helpers to test spacing.
 * GetObjectRadius gives the collider-based extent that callers pass in as the overlap size. The
 * player is found by tag once and then cached.
 */
using System.Collections.Generic;
using UnityEngine;
using EventArgs = System.EventArgs;

/// <summary>
/// Базовый класс для спавна обьектов
/// </summary>
public class WorldObjectSpawner : MainObject
{
    /// <summary>
    /// Tags that block a spot; overlapping objects with any other tag do not.
    /// </summary>
    List<string> _hitObjectTags = new List<string>() {
                                                        "Trap_Worm","Trap_GigantCrab",
                                                        "Trap_BuffRock","Food","QuestPlatform",
                                                        "Trap_Deceleration","Trap_DebuffDamage",
                                                        "Trap_MonsterHeal","Decoration","Obstacle","Water","TransperentObstacle"};

    /// <summary>
    /// Теги объектов, которые игнорируются при проверке столкновения
    /// </summary>
    public List<string> IgnoreHitObjectsTags = new List<string>();

    private Player _linkToPlayer;

    /// <summary>
    /// Returns true at the first overlapping object whose tag is blocking and not ignored, and
    /// false for a null list. A tag in both lists counts as ignored, because the ignore list is
    /// checked first.
    /// </summary>
    internal bool IsObjectHitOtherObject(Transform trsObject, Vector3 radius)
    {
        List<Transform> hitObjs = GetObjectHitObjects(trsObject, radius);

        if (hitObjs != null)
        {
            bool isIgnoreObjs = false;
            foreach (Transform hitObj in hitObjs)
            {
                foreach (string ignoreTag in IgnoreHitObjectsTags)//Проверка построения на объекте
                {
                    if (hitObj.tag == ignoreTag)
                    {
                        isIgnoreObjs = true;
                        break;
                    }
                }
                if (isIgnoreObjs)
                {
                    // The flag is reset before skipping so the next object is checked from
                    // scratch.
                    isIgnoreObjs = false;
                    continue;
                }
                foreach (string compTag in _hitObjectTags)//Проверка построения на объекте
                {
                    if (hitObj.tag == compTag)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The inner loop re-rolls the position until nothing blocking overlaps. The outer loop repeats
    /// while the object is too close to the player or to the centre. Both loops share counter tries, so
    /// the total is capped at about 200 rolls, after which the object stays at its last position.
    /// </summary>
    internal void SpawnObject(GameObject obj, Vector3 objectRadius, float minDistToPlayer = 1f, float minDistToCenter = 1f)
    {
        int tries = 0;
        do
        {
            // Catches the cap after the inner loop has broken out while the spacing test still
            // fails.
            if (tries > 200)
            {
                break;
            }
            do
            {
                float previusYPos = obj.transform.localPosition.y;
                // Only the position changes; the current local height is handed to the field
                // sampler.
                obj.transform.localPosition = Helper.GetRandomPointOnGameField(previusYPos);
                tries++;
                if (tries > 200)
                {
                    break;
                }
            }
            while (IsObjectHitOtherObject(obj.transform, objectRadius));
        }
        while (GetDistanceObjectToPlayer(obj.transform) < minDistToPlayer || IsNearCenterMap(obj.transform.localPosition, minDistToCenter));
        // Reached after 201 rolls; the object keeps its last rolled position.
        if (tries > 200)
        {
            Debug.LogWarning("[SPAWN OBJECT]: Object " + obj.transform.name + "tried spawn too many times (over 200)");
        }
    }

    internal static Vector3 GetObjectRadius(GameObject obj)
    {
        Vector3 scale = Vector3.zero;
        Collider col = obj.GetComponent<Collider>();
        Vector3 localScale = obj.transform.localScale;
        // A capsule uses its radius on all three axes and ignores height, while a box uses its
        // full size. Box size (2,1,2) at scale (1.5,1,1.5) gives (3,1,3), which becomes (4,2,4)
        // after adding one. Any other collider, or none, gives (1,1,1).
        if (col is CapsuleCollider)
        {
            CapsuleCollider it = (CapsuleCollider)col;
            scale = new Vector3(it.radius * localScale.x, it.radius * localScale.y, it.radius * localScale.z);
        }
        else if (col is BoxCollider)
        {
            BoxCollider it = (BoxCollider)col;
            scale = new Vector3(it.size.x * localScale.x, it.size.y * localScale.y, it.size.z * localScale.z);
        }
        scale += Vector3.one; //делаем обьект больше чтобы компенсировать расстояние
        return scale;
    }
    private float GetDistanceObjectToPlayer(Transform trapTransform)
    {
        if (_linkToPlayer == null)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player != null) { _linkToPlayer = player.GetComponent<Player>(); }
            if (_linkToPlayer == null)
            {
                Debug.LogError("Player not found");
                // 1.1 is above the default minimum distance of 1, so a missing player does not
                // hold back spawning at that default.
                return 1.1f;
            }
        }
        return Vector3.Distance(_linkToPlayer.bodyTransform.position, trapTransform.position);
    }
    private bool IsNearCenterMap(Vector3 pos, float dist)
    {
        // Measures from the origin of the parent's space, because SpawnObject passes the local
        // position.
        if (Vector3.Distance(pos, Vector3.zero) <= dist)
        {
            return true;
        }
        return false;
    }
}
