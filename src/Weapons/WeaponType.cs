/*
 * Identifies one weapon view by type and view index and serves it to the store drum. Cost and icon
 * come from WeaponsManager's gun at that type and view, the level-point cost is always 0, and the
 * status reads the menu player's ownership table.
 */
using UnityEngine;

namespace Weapons
{
	public class WeaponType : IDrumElement
	{
		public WeaponsManager.eType Type;
		public int ViewID;

		public WeaponType(WeaponsManager.eType type, int viewID)
		{
			Type = type;
			ViewID = viewID;
		}

        public int GetDNACost()
        {
            Debug.Log("dna cost weapon = " + WeaponsManager.Link.Guns[(int)Type].Params[ViewID].Cost);
            return WeaponsManager.Link.Guns[(int)Type].Params[ViewID].Cost;
        }

        public Sprite GetIcon()
        {
            return WeaponsManager.Link.Guns[(int)Type].Sprite[ViewID];
        }

        public int GetLVLPointsCost()
        {
            return 0;
        }

        public StoreDrum.eElementStatus GetStatus()
        {
            // Without a menu player, the view is reported as not bought.
            Player player = MI_Menu.Link.player;
            if (player != null)
            {

                if (player.WeaponData.Weapons[(int)Type, ViewID] == 1)
                    return StoreDrum.eElementStatus.Bought;
                else
                    return StoreDrum.eElementStatus.NotBought;
            }
            return StoreDrum.eElementStatus.NotBought;
        }
    }
}
