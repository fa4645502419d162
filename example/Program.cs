// The game's part, which TABS and Unity do in the real game: fill the game, call the mod's loader, run frames.
using System;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using Landfall.TABS.Workshop;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Creates a named object holding a new T and sets that component's database id; it puts
    /// nothing into the database, so each caller decides whether the prefab is listed there, and
    /// the Halberd below exists only as a live object.
    /// </summary>
    static GameObject Prefab<T>(string name, int id) where T : MonoBehaviour, IDatabaseEntity, new()
    {
        var prefab = new GameObject(name);
        // Entity returns the DatabaseEntity object the component keeps, and GUID is a plain field
        // of it, so writing m_ID here changes the stored id rather than a copy of the struct.
        prefab.AddComponent<T>().Entity.GUID.m_ID = id;
        return prefab;
    }

    public static void Main()
    {
        var db = LandfallUnitDatabase.GetDatabase();
        db.Weapons.Add(Prefab<WeaponItem>("Sword_1 Weapons_VB", 101));
        // A second weapon named plainly "Sword"; the same string is also the key translated at the
        // end of the setup.
        db.Weapons.Add(Prefab<WeaponItem>("Sword", 102));
        Prefab<WeaponItem>("Halberd_1 Weapons_VB", 103);
        db.CharacterProps.Add(Prefab<PropItem>("CP_Helmet", 201));
        db.CombatMoves.Add(Prefab<SpecialAbility>("Dash_4 Moves_VB", 301));
        var arrow = new GameObject("Arrow_2 Projectiles_VB");
        // Projectiles carry their id in PrefabId instead of an entity GUID, and the lookup of 401
        // below depends on that.
        arrow.AddComponent<TFBGames.Projectile>().PrefabId = 401;
        db.Projectiles.Add(arrow);
        new GameObject("Boom_3 Effects_VB").AddComponent<Explosion>();
        new GameObject("Burning").AddComponent<UnitEffectBase>();
        db.UnitBases.Add(Prefab<Unit>("Humanoid_0 UnitBases_VB", 501));
        var knight = new UnitBlueprint { Name = "Knight" };
        knight.Entity.GUID.m_ID = 601;
        new Faction { name = "Medieval" }.Entity.Name = "FACTION_MEDIEVAL";
        new Material { name = "Steel" };
        new Sprite { name = "Icon" };
        new TABSCampaignAsset().Entity.Name = "Campaign";
        new TABSCampaignLevelAsset().Entity.Name = "Level 1";
        new MapAsset().Entity.Name = "Meadow";
        new DamageOverTimeEffect { name = "Poison" };
        new SoundBank { Categories = new[] { new SoundBankCategory { categoryName = "Swords", soundEffects = new[] { new SoundEffectInstance { soundRef = "Swords/Clang" } } } } };
        var english = Localizer.GetLanguage(Localizer.Language.English);
        english["Sword"] = "Knight's Sword";
        english["FACTION_MEDIEVAL"] = "Medieval";

        // The world has to be filled before this call, because the catalogs printed next are read
        // from SDic after it.
        VALDAVELLoader.GetInstance();
        foreach (var catalog in VALDAVELLoader.SDic) Console.WriteLine(catalog.Key + ": " + string.Join(", ", catalog.Value.Keys));
        Console.WriteLine("GetSDicByID(\"projectiles\", 401): " + ((GameObject)VALDAVELLoader.GetSDicByID("projectiles", 401)).name);
        // Index 1 asks for the second entry of the weapons catalog by its position, not by an id.
        Console.WriteLine("GetSDicByIndex(\"weapons\", 1): " + ((GameObject)VALDAVELLoader.GetSDicByIndex("weapons", 1)).name);

        var projectile = new GameObject("Arrow in flight");
        projectile.AddComponent<TeamHolder>().team = Team.Red;
        var hit = projectile.AddComponent<ProjectileHit>();
        // The projectile also carries a TeamHolder and a ProjectileHit; the tests expect the
        // spawner to remove itself when either is missing.
        var spawner = projectile.AddComponent<USpawner>();
        spawner.objectsToSpawn = new[] { new GameObject("Spark") };
        spawner.unitsToSpawn = new[] { knight };
        // Sparks are set to come while the projectile is moving and knights once it is still, with
        // a count of two for the knights.
        spawner.o_triggerType = USpawner.TriggerType.Moving;
        spawner.u_triggerType = USpawner.TriggerType.Still;
        spawner.u_numOfObjects = 2;
        // Sixty frames of 0.1 s: frames 0 to 29 leave done false, so the arrow is in flight for 3
        // seconds, and from frame 30 on it counts as landed for the last 3 seconds.
        for (int frame = 0; frame < 60; frame++)
        {
            hit.done = frame >= 30;
            Time.Frame(0.1f);
        }
        // Spawned knights carry the blueprint's Name, because Spawn names the new object after it
        // and a component's name reads its object's name.
        var units = Resources.FindObjectsOfTypeAll<Unit>().Where(u => u.name == "Knight").ToList();
        // Sparks are found by the "(Clone)" suffix that Instantiate adds to the copied object's
        // name.
        Console.WriteLine("Spawned " + Resources.FindObjectsOfTypeAll<GameObject>().Count(g => g.name == "Spark(Clone)") + " sparks while flying and " + units.Count + " knights after landing, of team " + string.Join(", ", units.Select(u => u.GetComponent<TeamHolder>().team).Distinct()));
    }
}
