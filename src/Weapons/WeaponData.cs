/*
 * Tracks which weapon views a player owns, in a table indexed by weapon type and view, with one
 * PlayerPrefs key per cell. The constructor sizes the table from WeaponsManager's guns and loads
 * it, so WeaponsManager.Link must exist first. Buy charges a discounted DNA price and then calls
 * Give. Give marks the view owned, saves that one cell, equips the weapon and records it as
 * selected.
 */
using System;
using UnityEngine;
using Weapons;

namespace Weapons
{
    public class WeaponData
    {
        private Player player;

        public int[,] Weapons;  

        public WeaponData(Player player)
        {
            this.player = player;

            var countWeaponsTypes = Helper.EnumUtil.GetCountEnumElements<WeaponsManager.eType>();
            // The second dimension is the largest view count across all gun types, at least 1.
            // Types with fewer meshes leave their trailing cells at 0.
            int maxViews = 1;

            for (int i = 0; i < countWeaponsTypes; ++i)
            {
                if (WeaponsManager.Link.Guns[i].Mesh.Length > maxViews)
                    maxViews = WeaponsManager.Link.Guns[i].Mesh.Length;
            }

            this.Weapons = new int[countWeaponsTypes, maxViews];
            Load();
        }

        public void Load()
        {
            for (int i = 0; i < WeaponsManager.Link.Guns.Count;++i)
            {
                for (int j = 0; j < WeaponsManager.Link.Guns[i].Mesh.Length; ++j) // pętla po elementach 
                {
                    // Keys take the form "Weapon_" + gun Type + "_" + view. A missing key reads as
                    // 0, which counts as not owned.
                    this.Weapons[i, j] = PlayerPrefs.GetInt("Weapon_" + WeaponsManager.Link.Guns[i].Type + "_" + j);
                }
            }
        }

        public void Save()
        {
            for (int i = 0; i < WeaponsManager.Link.Guns.Count; ++i)
            {
                for (int j = 0; j < WeaponsManager.Link.Guns[i].Mesh.Length; ++j) 
                {
                    PlayerPrefs.SetInt("Weapon_" + WeaponsManager.Link.Guns[i].Type + "_" + j, this.Weapons[i, j]);
                }
            }
        }

        public void Save(WeaponsManager.eType type, int viewID)
        {
            // Views beyond the gun's mesh count are ignored.
            if (viewID >= WeaponsManager.Link.Guns[(int)type].Mesh.Length)
                return;

            PlayerPrefs.SetInt("Weapon_" + WeaponsManager.Link.Guns[(int)type].Type + "_" + viewID, this.Weapons[(int)type, viewID]);
        }

        public void Give(WeaponsManager.eType type, int viewID)
        {
            // viewID cannot exceed the number of views of this weapon
            if (viewID >= WeaponsManager.Link.Guns[(int)type].Mesh.Length)
                return;

            this.Weapons[(int)type, viewID] = 1;
            Save(type, viewID);
            player.Weapon.ChangeWeaponType(type, viewID);
            SaveSelectedWeapon(new WeaponType(type, viewID));
        }

        public void Buy(WeaponsManager.eType Weapon, int viewID)
        {
            int typeIndex = (int)Weapon;

            int price = WeaponsManager.Link.Guns[typeIndex].Params[viewID].Cost;
            // The discount is in tenths. For example, a value of 3 gives 0.3, so a price of 250
            // becomes RoundToInt(250 - 75) = 175.
            float discount = ((float)player.LootboxData.GetWeaponDiscount(Weapon, viewID)/10f);
            int adjustedPrice = Mathf.RoundToInt(price - (price * discount));
            // If the player cannot afford the adjusted price, nothing changes and no sound plays.
            if (player.PlayerData.GetPlayerDNA() < adjustedPrice)
                return;

            player.PlayerData.AddPlayerDNA(-adjustedPrice);
            Give(Weapon, viewID);

            AudioManager.Link.playShopBuy();
        }

        public WeaponType GetSelectedWeapon()
        {
            // Stored as "type,view". With nothing saved, the default gives type 0 and view 0, and
            // any part that fails to parse also becomes 0.
            string savedData = PlayerPrefs.GetString("Weapon_Selected", "0,0");
            string[] entities = savedData.Split(',');

            int tmpInt = 0;
            int.TryParse(entities[0], out tmpInt);
            WeaponsManager.eType weaponType = (WeaponsManager.eType)tmpInt;

            int.TryParse(entities[1], out tmpInt);
            int viewID = tmpInt;

            return new WeaponType(weaponType, viewID);
        }

        public void SaveSelectedWeapon(WeaponType wType)
        {
            string dataToSave = (int)wType.Type + "," + wType.ViewID;
            PlayerPrefs.SetString("Weapon_Selected", dataToSave);
        }

        public bool IsWeaponBought(WeaponType wType)
        {
                // A cell counts as owned only when it holds exactly 1.
                if (Weapons[(int)wType.Type,wType.ViewID] == 1)
                return true;
            else return false;
        }
    }
}
