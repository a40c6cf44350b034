/*
 * Lethal water: any Player or Enemy monster entering its trigger takes 9999 damage with a water
 * death message. It has no spawn logic or timers.
 */
using UnityEngine;

public class TrapWater : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            Monster mon = other.GetComponent<Monster>();
            if (mon == null)
            {
                return;
            }

            mon.TakeDamage(9999, null, new TextDamageReason("Water has killed you!", "Water"));
            
        }
    }
}
