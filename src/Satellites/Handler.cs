using UnityEngine;

namespace Satellites
{
    /// <summary>
    /// A satellite spawned by Monster.CreateSatellite for its owner.
    /// </summary>
    public class Handler : MonoBehaviour
    {
        public Monster OwnerMonster;

        public void SpawnUnderMonster()
        {
            transform.position = OwnerMonster.transform.position;
        }
    }
}
