using System.Collections.Generic;
using UnityEngine;

namespace Weapons
{
    /// <summary>
    /// Weapon catalogue. Guns is indexed by (int)eType; each view of a gun has a mesh, an icon and
    /// params at the same index.
    /// </summary>
    public class WeaponsManager : MonoBehaviour
    {
        public enum eType
        {
            MeleeWeapon,
            Firearm
        }

        [System.Serializable]
        public class Gun
        {
            public eType Type;
            public Mesh[] Mesh;
            public Sprite[] Sprite;
            public WeaponParams[] Params;
        }

        public static WeaponsManager Link { get; private set; }

        public List<Gun> Guns = new List<Gun>();

        void Awake()
        {
            // Kept across scenes like the other catalogues; a later copy destroys itself.
            if (WeaponsManager.Link)
                DestroyImmediate(this.gameObject);
            else
            {
                Link = this;
                DontDestroyOnLoad(this.gameObject);
            }
        }

        /// <summary>
        /// A random weapon view that costs DNA and the player has not bought, or null when none is left.
        /// </summary>
        public static WeaponType GenerateRandomWeapon()
        {
            Player player = MI_Menu.Link.player;
            List<WeaponType> notBought = new List<WeaponType>();
            for (int i = 0; i < Link.Guns.Count; i++)
            {
                for (int j = 0; j < Link.Guns[i].Mesh.Length; j++)
                {
                    WeaponType weapon = new WeaponType(Link.Guns[i].Type, j);
                    if (Link.Guns[i].Params[j].Cost > 0 && !player.WeaponData.IsWeaponBought(weapon))
                        notBought.Add(weapon);
                }
            }

            if (notBought.Count == 0)
                return null;

            return notBought[Random.Range(0, notBought.Count)];
        }
    }
}
