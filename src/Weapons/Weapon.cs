/*
 * Weapon manages a monster's held weapon visuals and stats. ChangeWeaponType looks up the mesh and
 * params for a type and view ID in WeaponsManager.Link.Guns. It shows the mesh on the glove meshes
 * for melee weapons, or on the object's own mesh otherwise. Attack only closes a shooting gate,
 * which Update reopens once _ShootingTimer is no longer positive. The rotation helpers convert
 * between a direction and a yaw angle. ParticleCollision just links a child particle system to its
 * parent weapon.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Weapons
{
    /// <summary>
    /// Finds its Weapon on the direct parent in Start, so it must sit as a child of a Weapon
    /// object.
    /// </summary>
    public class ParticleCollision : MonoBehaviour
    {
        public Weapon Handler;
        private ParticleSystem _particleSystem;
        public ParticleCollision() { }
        void Start()
        {
            Handler = transform.parent.GetComponent<Weapon>();
            _particleSystem = GetComponent<ParticleSystem>();
        }

        void Update()
        {

        }
    }
    /// <summary>
    /// A plain serializable stat block. Guns holds one per view ID for each weapon type.
    /// </summary>
    [System.Serializable]
    public class WeaponParams
    {
        public float Damage = 10;
        //Влияние на параметры
        public int ImpactOnMaxHealth; //Макс здоровье
        public int ImpactOnDamage; //Урон
        public int ImpactOnSpeed; //Скорость
        public int Cost; //Цена
    }
    public class Weapon : MonoBehaviour
    {
        public Monster Owner;
        public WeaponParams Params;
        public AudioSource SrcAudio;

        private WeaponsManager.eType _Type;
        private bool _CanShoot = true;
        private int _ViewID;
        private float _ShootingTimer;
        private Transform _transform;
        private MeshFilter _meshFilter;
        private List<MeshFilter> _glovesMeshFilter = new List<MeshFilter>();
        /// <summary>
        /// Owner falls back to a Monster on the parent when it is not assigned. Params stays a
        /// default block until a type is chosen. The gloves are found by tag below this transform,
        /// left at index 0 and right at 1, an order ChangeWeaponType relies on.
        /// </summary>
        private void Awake()
        {
            if (Owner == null)
            {
                Owner = transform.parent.GetComponent<Monster>();
            }
            Params = new WeaponParams();
            _transform = transform;
            _meshFilter = GetComponent<MeshFilter>();
            _glovesMeshFilter.Add(Helper.FindComponentInChildWithTag<MeshFilter>(_transform, "GlovesLeft"));
            _glovesMeshFilter.Add(Helper.FindComponentInChildWithTag<MeshFilter>(_transform, "GlovesRight"));

            _CanShoot = true;
            _ShootingTimer = 0f;
        }
        /// <summary>
        /// Type and ViewID index Guns and its Mesh and Params lists, so both must be in range.
        /// Params then refers to the WeaponParams object held in Guns.
        /// </summary>
        public void ChangeWeaponType(WeaponsManager.eType Type, int ViewID)
        {
            _Type = Type;
            _ViewID = ViewID;
            if (Type == WeaponsManager.eType.MeleeWeapon)
            {
                // Both gloves are cleared first, so with view 2, which sets only the left glove,
                // the right one stays empty.
                HideGloves();
                _glovesMeshFilter[0].mesh = WeaponsManager.Link.Guns[(int)Type].Mesh[ViewID];
                if (_ViewID != 2)
                {
                    _glovesMeshFilter[1].mesh = WeaponsManager.Link.Guns[(int)Type].Mesh[ViewID];
                }
                HideStick();
            }
            else
            {
                _meshFilter.mesh = WeaponsManager.Link.Guns[(int)Type].Mesh[ViewID];
                HideGloves();
            }
            Params = WeaponsManager.Link.Guns[(int)Type].Params[ViewID];
        }
        /// <summary>
        /// Returns early when there is no owner or the gate is already closed.
        /// </summary>
        public void Attack()
        {
            if (Owner == null)
            { return; }
            if (!_CanShoot)
            {
                return;
            }
            _CanShoot = false;
        }
        public void RotateToDirection(Vector3 direction)
        {
            // Atan2(z, x) gives the angle from +X; negating it and adding 90 yields a Y rotation
            // where 0 faces +Z. For example, (1,0,0) gives -0 + 90 = 90, facing +X, and (0,0,1)
            // gives -90 + 90 = 0.
            float rotZ = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg * -1;
            _transform.eulerAngles = new Vector3(0, rotZ+90, 0);
        }
        public Vector3 GetActualDirection()
        {
            // This is the inverse of RotateToDirection: yaw 0 gives (0,0,1) and yaw 90 gives
            // (1,0,0).
            return new Vector3(Mathf.Sin(Mathf.Deg2Rad * _transform.eulerAngles.y), 0f, Mathf.Cos(Mathf.Deg2Rad * _transform.eulerAngles.y));
        }
        private void Update()
        {
            if (!_CanShoot)
            {
                if (_ShootingTimer > 0)
                {
                    _ShootingTimer -= Time.deltaTime;
                }
                else
                {
                    _CanShoot = true;
                }
            }
        }
        /// <summary>
        /// With WType left at -1 it uses the current type and view. Passing only WType leaves
        /// WViewID at -1, which throws, and the exception is caught. Any bad index is logged and
        /// yields 0, as does a param other than the three handled.
        /// </summary>
        public int GetImpactParam(MonsterSkin.ImpactParams param, int WType = -1, int WViewID = -1)
        {
            int returnValue = 0;

            try
            {
                if (WType == -1)
                {
                    WType = (int)GetWeaponType();
                    WViewID = GetWeaponViewID();
                }
                WeaponParams wp = WeaponsManager.Link.Guns[WType].Params[WViewID];

                if (param == MonsterSkin.ImpactParams.MaxHealth)
                {
                    returnValue += wp.ImpactOnMaxHealth;
                }
                else if (param == MonsterSkin.ImpactParams.Damage)
                {
                    returnValue += wp.ImpactOnDamage;
                }
                else if (param == MonsterSkin.ImpactParams.Speed)
                {
                    returnValue += wp.ImpactOnSpeed;
                }



            }
            catch (System.Exception e)
            {
                Debug.Log("Error impact index " + e);
            }
            return returnValue;
        }
        /// <summary>
        /// Returns -1 when the owner is not a Player. Otherwise it adds the player's improve value
        /// and basic value for the type index.
        /// </summary>
        public float GetActualTotalValue(int type)
        {
            Player player;
            if (Owner is Player)
            {
                player = (Player)Owner;
            }
            else
            {
                return -1;
            }
            float improveParam = player.ImproveParam.GetImproveValue((ImproveParams.ImproveParamTypes)type, -999, 0);
            float improveBasic = player.ImproveParam.GetBasicValueForImprove((ImproveParams.ImproveParamTypes)type);
            return improveParam + improveBasic;
        }
        public WeaponsManager.eType GetWeaponType() {
            return _Type;
        }
        public int GetWeaponViewID() {
            return _ViewID;
        }
        public bool IsCanShoot() {
            return _CanShoot;
        }
        public void HideWeapon() {
            HideStick();
            HideGloves();
        }
        public void HideStick() {
            _meshFilter.mesh = null;
        }
        public void HideGloves() {
            foreach (MeshFilter mf in _glovesMeshFilter) {
                mf.mesh = null;
            }

        }
    }
}
