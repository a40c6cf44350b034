/*
 * Obstacle that records its radius at Start and, on Spawn, activates and places itself through
 * SpawnObject.
 */
using UnityEngine;

public class TrapGigantCrab : WorldObjectSpawner, ITrap
{
    Vector3 _ColliderRadius;

    // Use this for initialization
    void Start () {
        _ColliderRadius = GetObjectRadius(gameObject);
    }
	
	public void Spawn()
    {
        transform.gameObject.SetActive(true);
        SpawnObject(gameObject, _ColliderRadius, 10, 10);
	}
}
