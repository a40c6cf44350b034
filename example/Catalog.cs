/*
 * Turns the whitespace-separated rows of the data files, as Data yields them, into the catalogue
 * arrays the managers hold. Every array that a row's index points into is grown through Put, so
 * rows may come in any order and leave gaps, which keep the element type's default. Skins nests
 * its result three deep: category, then type, then body part. Weapons fills a manager's Guns list
 * in place instead of returning one, and numbers with a fraction go through F.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

// The catalogues in src/Data read into the inspector fields, as the scene file would hold them.
public static class Catalog
{
    /// <summary>
    /// Writes v at index i. When a is null it first creates an empty array, and when a is too short
    /// it grows it to exactly i + 1. Writing index 4 into a two-element array gives five elements,
    /// with 2 and 3 left at their default, and a repeated index overwrites. Callers must keep the
    /// returned array, since a resize makes a new one.
    /// </summary>
    static T[] Put<T>(T[] a, int i, T v)
    {
        if (a == null) a = new T[0];
        if (a.Length <= i) System.Array.Resize(ref a, i + 1);
        a[i] = v;
        return a;
    }

    // Skins.txt: Category Type Part Index CostDNA CostLVLPoints MaxHealthImpact SpeedImpact DamageImpact
    public static MonsterSkinCategory[] Skins()
    {
        MonsterSkinCategory[] cats = new MonsterSkinCategory[0];
        foreach (string[] r in Data("Skins.txt"))
        {
            string name = r[0] + "_" + r[1] + "_" + r[2] + "_" + r[3];
            var e = new MonsterSkinElement
            {
                Category = Enum<MonsterSkin.eSkinCategory>(r[0]),
                Type = Enum<MonsterSkin.eSkinType>(r[1]),
                PartType = Enum<MonsterSkin.eSkinElement>(r[2]),
                Identifier = int.Parse(r[3]),
                CostDNA = int.Parse(r[4]),
                CostLVLPoints = int.Parse(r[5]),
                MaxHealthImpact = int.Parse(r[6]),
                SpeedImpact = int.Parse(r[7]),
                DamageImpact = int.Parse(r[8]),
                Mesh = Art<Mesh>(name),
                Material = Art<Material>(name),
                Icon = Spr(name),
            };
            int c = (int)e.Category, t = (int)e.Type;
            // Fills every missing category up to c with an empty one named after its enum value,
            // so a first row of category 2 creates entries 0, 1 and 2 at once; the type loop below
            // does the same one level down.
            for (int i = cats.Length; i <= c; i++)
                cats = Put(cats, i, new MonsterSkinCategory { TypeName = ((MonsterSkin.eSkinCategory)i).ToString(), TypeElement = new MonsterSkinTypeElement[0] });
            var cat = cats[c];
            for (int i = cat.TypeElement.Length; i <= t; i++)
                cat.TypeElement = Put(cat.TypeElement, i, new MonsterSkinTypeElement { TypeElementName = ((MonsterSkin.eSkinType)i).ToString(),
                    Body = new MonsterSkinElement[0], ForeLimbs = new MonsterSkinElement[0], HindLimbs = new MonsterSkinElement[0], Misc = new MonsterSkinElement[0] });
            var te = cat.TypeElement[t];
            // Body, ForeLimbs and HindLimbs each have their own array, and any other part goes to
            // Misc; all of them are indexed by the row's Identifier.
            if (e.PartType == MonsterSkin.eSkinElement.Body) te.Body = Put(te.Body, e.Identifier, e);
            else if (e.PartType == MonsterSkin.eSkinElement.ForeLimbs) te.ForeLimbs = Put(te.ForeLimbs, e.Identifier, e);
            else if (e.PartType == MonsterSkin.eSkinElement.HindLimbs) te.HindLimbs = Put(te.HindLimbs, e.Identifier, e);
            else te.Misc = Put(te.Misc, e.Identifier, e);
        }
        return cats;
    }

    // Abilities.txt: Type CostLVLPoints (the DNA cost comes from the remote settings)
    public static AbilitiesElement[] Abilities()
    {
        var list = new List<AbilitiesElement>();
        foreach (string[] r in Data("Abilities.txt"))
            list.Add(new AbilitiesElement { Type = Enum<Abilities.eType>(r[0]), CostLVLPoints = int.Parse(r[1]), Sprite = Spr("Ability_" + r[0]) });
        return list.ToArray();
    }

    // Satellites.txt: Type CostDNA CostLVLPoints Damage Area Speed AttackSpeed
    public static SatteliteElement[] Satellites()
    {
        var list = new List<SatteliteElement>();
        foreach (string[] r in Data("Satellites.txt"))
            list.Add(new SatteliteElement
            {
                Type = Enum<Satellites.Satellites.eType>(r[0]),
                CostDNA = int.Parse(r[1]),
                CostLVLPoints = int.Parse(r[2]),
                Damage = F(r[3]),
                Area = int.Parse(r[4]),
                Speed = F(r[5]),
                AttackSpeed = F(r[6]),
                Mesh = Art<Mesh>("Satellite_" + r[0]),
                Sprite = Spr("Satellite_" + r[0]),
            });
        return list.ToArray();
    }

    // Weapons.txt: Type View Cost Damage ImpactOnMaxHealth ImpactOnDamage ImpactOnSpeed (Guns indexed by eType)
    public static void Weapons(Weapons.WeaponsManager manager)
    {
        foreach (string[] r in Data("Weapons.txt"))
        {
            var type = Enum<Weapons.WeaponsManager.eType>(r[0]);
            // Adds guns until Guns can be indexed by the type, and each added gun's Type is its
            // own position. With an empty list and a type of value 1, guns 0 and 1 are created.
            // Guns must already exist as a list.
            while (manager.Guns.Count <= (int)type)
                manager.Guns.Add(new Weapons.WeaponsManager.Gun { Type = (Weapons.WeaponsManager.eType)manager.Guns.Count,
                    Mesh = new Mesh[0], Sprite = new Sprite[0], Params = new Weapons.WeaponParams[0] });
            var gun = manager.Guns[(int)type];
            int view = int.Parse(r[1]);
            string name = r[0] + "_" + view;
            // The row's view number indexes the mesh, sprite and params arrays alike, and the
            // asset key is the type name, an underscore and the view.
            gun.Mesh = Put(gun.Mesh, view, Art<Mesh>(name));
            gun.Sprite = Put(gun.Sprite, view, Spr(name));
            gun.Params = Put(gun.Params, view, new Weapons.WeaponParams { Cost = int.Parse(r[2]), Damage = F(r[3]),
                ImpactOnMaxHealth = int.Parse(r[4]), ImpactOnDamage = int.Parse(r[5]), ImpactOnSpeed = int.Parse(r[6]) });
        }
    }

    public static float F(string s)
    {
        // Uses the invariant culture so that a value like 0.5 parses the same on a system whose
        // decimal separator is a comma.
        return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
    }
}
