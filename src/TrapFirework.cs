/*
 * Explosive trap: when a Player or Enemy monster touches its trigger, it plays two effects and a
 * sound, deals 95% of max health to each Player or Enemy collider within 12 units, then respawns
 * itself elsewhere. Spawn activates only fireworks whose Id is below the current game mode's worm
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapFirework : WorldObjectSpawner, ITrap
{
    public AudioSource Sound;
    const int ExplodeZone = 12;
    public int Id = 0;
    Transform _transform;
    private CapsuleCollider _Collider;
    private Vector3 _ColliderRadius;

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so Spawn can use it even when it is called before Start.
        _transform = transform;
    }
    void Start () {
        _Collider = GetComponent<CapsuleCollider>();
        if (_Collider == null)
        {
            Debug.LogError("Capsule collider not found!");
            return;
        }
        _ColliderRadius = GetObjectRadius(gameObject);
    }
	
	public void Spawn()
    {
		// Example: with a count of 3, fireworks with Id 0, 1 and 2 spawn and the others are left
		// as they are.
		if (Id >= GameConstants.GameMode_CountWorms(GameMode.Link.GetGameMode()))
		{
			return;
		}
		
        _transform.gameObject.SetActive(true);
        SpawnObject(gameObject, _ColliderRadius, 10, 10);
    }
	
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            Monster monster = other.gameObject.GetComponent<Monster>();
            if (monster == null)
            {
                return;
            }
            EffectsManager.Link.SpawnEffect(EffectsManager.eType.GrenadeExplosion, _transform.localPosition);
            EffectsManager.Link.SpawnEffect(EffectsManager.eType.Death, _transform.localPosition);
            // The explosion sphere is centred on the local position, the same point used for the
            // effects.
            checkObjectInArea(_transform.localPosition);
            Sound.Play();
            // Respawning relocates this same object, so the trap is reused without being
            // destroyed.
            Spawn();
        }
    }

    void Update()
    {
    }
    
    public void OnFinishEatAnimation()
    {
    }

    public CapsuleCollider GetCollider()
    {
        return _Collider;
    }

    private void checkObjectInArea(Vector3 position)
    {
        Collider[] collidersNearby = Physics.OverlapSphere(position, ExplodeZone, -1, QueryTriggerInteraction.UseGlobal);//-1 is the mask and it means it will detect any collider
        List<DetectedObject> touchedMonsters = new List<DetectedObject>();
        for (int i = 0; i < collidersNearby.Length; i++)
        {
            // Only Player and Enemy tagged colliders are kept; everything else inside the sphere
            // is skipped.
            if (collidersNearby[i].gameObject.tag != "Player" && collidersNearby[i].gameObject.tag != "Enemy")
            {
                continue;
            }
            DetectedObject detect = new DetectedObject();
            detect.gameObject = collidersNearby[i].gameObject;
            detect.distance = Vector3.Distance(position, detect.gameObject.transform.localPosition);

            touchedMonsters.Add(detect);
        }

        if (touchedMonsters.Count > 0)
        {
            OnDetectedObjectsInExplosionArea(touchedMonsters);
        }
    }

    public void OnDetectedObjectsInExplosionArea(List<DetectedObject> objects)
    {
        foreach (DetectedObject det in objects)
        {
            //Get damaged
            Monster mon = det.gameObject.GetComponent<Monster>();
            if (mon != null)
            {
                // Example: a monster with MaxHealth 100 takes 95 damage regardless of distance.
                mon.TakeDamage(mon.MaxHealth * 0.95f, null, new TextDamageReason("You died from a firework", "Firework"));
            }
           
        }
    }
}
