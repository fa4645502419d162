/*
 * Builds a static two-level lookup when the singleton is first created: category names such as
 * "weapons", "bases" or "blueprints" map to tables of key-to-asset entries. It fills these tables
 * by reading private lists of LandfallUnitDatabase through reflection and by sweeping
 * Resources.FindObjectsOfTypeAll for loaded objects of each type. GetInstance creates the
 * singleton, runs Init (GenDicts, then PrintSDic, then constructs PinaCollada) and keeps the
 * object across scene loads. Other code reads the results through SDic, GetSDicByID or
 * GetSDicByIndex, and PrintSDic writes text listings of each category into a folder under the
 * working directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using Landfall.TABS;
using System.Reflection;
using TFBGames;
using Landfall.TABS.Workshop;
using Landfall.TABS.UnitEditor;

public class VALDAVELLoader : MonoBehaviour
{
    /// <summary>
    /// Inner keys are asset names with folder suffixes removed, made unique by appending "-".
    /// Values are root GameObjects for prefab categories and the asset objects themselves for the
    /// rest.
    /// </summary>
    private static Dictionary<string, Dictionary<string, object>> dicts = new Dictionary<string, Dictionary<string, object>>();

    public static Dictionary<string, Dictionary<string, object>> SDic
    {
        get
        {
            return dicts;
        }
    }

    /// <summary>
    /// Runs only if GenDicts has added at least one category. Each listing helper skips any file
    /// that already exists, so deleting a file makes it be written again on the next run.
    /// </summary>
    void PrintSDic()
    {
        if (dicts.Keys.Count > 0)
        {
            if (!Directory.Exists("史莱姆的粘液")) Directory.CreateDirectory("史莱姆的粘液");
            PrintBaseNames();
            PrintSDicPart("weapons", "Weapons.txt");
            PrintSDicPart("clothes", "Clothes.txt");
            PrintSDicPart("moves", "Moves.txt");
            PrintSDicPart("projectiles", "Projectiles.txt");
            PrintSDicPart("explosions", "Explosions.txt");
            PrintSDicPart("effects", "Effects.txt");
            PrintSDicPart("bases", "Bases.txt");
            PrintSDicPart("blueprints", "Blueprints.txt");
            PrintSDicPart("factions", "Factions.txt");
            PrintSDicPart("materials", "Materials.txt");
            PrintSDicPart("sprites", "Sprites.txt");
            PrintSDicPart("campaigns", "Campaigns.txt");
            PrintSDicPart("campaignlevels", "CampaignLevels.txt");
            PrintSDicPart("maps", "Maps.txt");
            PrintSDicPart("damageovertimeeffects", "DamageOverTimeEffects.txt");
            PrintComponents("weapons", "WeaponComponents.txt");
            PrintComponents("clothes", "ClotheComponents.txt");
            PrintComponents("moves", "MoveComponents.txt");
            PrintComponents("projectiles", "ProjectileComponents.txt");
            PrintComponents("explosions", "ExplosionComponents.txt");
            PrintComponents("effects", "EffectComponents.txt");
            PrintComponents("bases", "BaseComponents.txt");
            PrintSounds();
        }
    }

    public static VALDAVELLoader instance { get; set; }

    /// <summary>
    /// Lazily creates the loader on a new GameObject. GenDicts and the listings therefore run the
    /// first time this is called.
    /// </summary>
    public static VALDAVELLoader GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("VALDAVELLoader").AddComponent<VALDAVELLoader>();
            instance.Init();
            DontDestroyOnLoad(instance);
        }

        return instance;
    }

    /// <summary>
    /// GenDicts must come first, because every print helper reads dicts.
    /// </summary>
    void Init()
    {
        GenDicts();
        PrintSDic();

        new PinaCollada();
    }
    /// <summary>
    /// The database is looked up again on every access; GenDicts reads it many times.
    /// </summary>
    public static LandfallUnitDatabase db
    {
        get
        {
            return LandfallUnitDatabase.GetDatabase();
        }
    } 

    /// <summary>
    /// Scans the category in insertion order and returns the first match, or null if none matches;
    /// an unknown masterkey throws from the dictionary indexer. For GameObjects, a Projectile
    /// anywhere in the hierarchy takes precedence: only its PrefabId is compared, never the entity
    /// GUID.
    /// </summary>
    public static object GetSDicByID(string masterkey, int ID)
    {
        foreach (var i in dicts[masterkey].Values)
        {
            if (i is GameObject)
            {
                GameObject temp = (GameObject)i;
                var projectile = temp.GetComponentInChildren<TFBGames.Projectile>();
                var entity = temp.GetComponentInChildren<IDatabaseEntity>();
                if (projectile)
                {
                    if (projectile.PrefabId != ID) continue;
                    else return temp;
                }
                else if (entity == null || entity.Entity.GUID.m_ID != ID) continue;
                else return temp;
            }
            else if(i is IDatabaseEntity)
            {
                var temp = (IDatabaseEntity)i;
                if (temp.Entity.GUID.m_ID == ID) return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Prefab categories are filled from the database's private list first, then from loaded
    /// objects whose root is not in that list. Keys have folder suffixes removed and "-" added
    /// until unique. For example, two roots named "Sword_1 Weapons_VB" become "Sword" and "Sword-".
    /// </summary>
    void GenDicts()
    {
        var weapons = new Dictionary<string, object>();
        
        // Reads the private instance field by name; this cast relies on the field being a
        // List<GameObject>.
        foreach (GameObject i in (List<GameObject>)typeof(LandfallUnitDatabase).GetField("Weapons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db))
        {
            var key = i.name;
            if (key.Contains("_1 Weapons_VB"))
                key = key.Replace("_1 Weapons_VB", "");
            while (weapons.ContainsKey(key))
                key += "-";
            weapons.Add(key, i);
        }
        var clothes = new Dictionary<string, object>();
        foreach (GameObject i in (List<GameObject>)typeof(LandfallUnitDatabase).GetField("CharacterProps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db))
        {
            var key = i.name;
            // Replace removes every "CP_" in the name. Because of the else branch, a name
            // containing "CP_" keeps any weapons suffix.
            if (key.Contains("CP_"))
                key = key.Replace("CP_", "");
            else if (key.Contains("_1 Weapons_VB"))
                key = key.Replace("_1 Weapons_VB", "");
            if (key.Contains("_0 UnitBases_VB"))
                key = key.Replace("_0 UnitBases_VB", "");
            while (clothes.ContainsKey(key))
                key += "-";
            clothes.Add(key, i);
        }
        var moves = new Dictionary<string, object>();
        foreach (GameObject i in (List<GameObject>)typeof(LandfallUnitDatabase).GetField("CombatMoves", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db))
        {
            var key = i.name;
            if (key.Contains("_1 Prefabs_VB"))
                key = key.Replace("_1 Prefabs_VB", "");
            else if (key.Contains("_1 Weapons_VB"))
                key = key.Replace("_1 Weapons_VB", "");
            if (key.Contains("_4 Moves_VB"))
                key = key.Replace("_4 Moves_VB", "");
            else if (key.Contains("_0 UnitBases_VB"))
                key = key.Replace("_0 UnitBases_VB", "");
            while (moves.ContainsKey(key))
                key += "-";
            moves.Add(key, i);
        }

        // A single sweep over CharacterItem feeds weapons, clothes and moves by subtype, each
        // keyed by the item's root GameObject.
        foreach (var i in Resources.FindObjectsOfTypeAll<CharacterItem>())
        {
            GameObject temp = i.transform.root.gameObject;
            // When the item's name has no localized phrase, its entity name is replaced by the
            // object name.
            if (string.IsNullOrEmpty(Localizer.GetSinglePhrase(i.Entity.Name))) i.Entity.Name = i.name;
            if (i is WeaponItem)
            {
                // Roots already in the database list were added by the loop above, so only the
                // others are added here.
                if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("Weapons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
                {
                    var key = temp.name;
                    if (key.Contains("_1 Weapons_VB"))
                        key = key.Replace("_1 Weapons_VB", "");
                    while (weapons.ContainsKey(key))
                        key += "-";
                    weapons.Add(key, temp);
                }
            }
            else if (i is PropItem)
            {
                if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("CharacterProps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
                {
                    var key = temp.name;
                    if (key.Contains("CP_"))
                        key = key.Replace("CP_", "");
                    else if (key.Contains("_1 Weapons_VB"))
                        key = key.Replace("_1 Weapons_VB", "");
                    if (key.Contains("_0 UnitBases_VB"))
                        key = key.Replace("_0 UnitBases_VB", "");
                    while (clothes.ContainsKey(key))
                        key += "-";
                    clothes.Add(key, temp);
                }
            }
            else if (i is SpecialAbility)
            {
                if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("CombatMoves", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
                {
                    var key = temp.name;
                    if (key.Contains("_1 Prefabs_VB"))
                        key = key.Replace("_1 Prefabs_VB", "");
                    else if (key.Contains("_1 Weapons_VB"))
                        key = key.Replace("_1 Weapons_VB", "");
                    if (key.Contains("_4 Moves_VB"))
                        key = key.Replace("_4 Moves_VB", "");
                    else if (key.Contains("_0 UnitBases_VB"))
                        key = key.Replace("_0 UnitBases_VB", "");
                    while (moves.ContainsKey(key))
                        key += "-";
                    moves.Add(key, temp);
                }
            }
        }
        // These three are added only after the sweep, because the sweep can add to all three
        // tables.
        dicts.Add("weapons", weapons);
        dicts.Add("clothes", clothes);
        dicts.Add("moves", moves);

        var projectiles = new Dictionary<string, object>();
        foreach (GameObject i in (List<GameObject>)typeof(LandfallUnitDatabase).GetField("Projectiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db))
        {
            var key = i.name;
            if (key.Contains("_1 Prefabs_VB"))
                key = key.Replace("_1 Prefabs_VB", "");
            else if (key.Contains("_2 Projectiles_VB"))
                key = key.Replace("_2 Projectiles_VB", "");
            if (key.Contains("_3 Effects_VB"))
                key = key.Replace("_3 Effects_VB", "");
            while (projectiles.ContainsKey(key))
                key += "-";
            projectiles.Add(key, i);
        }
        // Two sweeps, one over ProjectileEntity and one over Projectile, catch loaded projectile
        // roots missing from the database list.
        foreach (var i in Resources.FindObjectsOfTypeAll<ProjectileEntity>())
        {
            GameObject temp = i.transform.root.gameObject;
            if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("Projectiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
            {
                var key = temp.name;
                if (key.Contains("_1 Prefabs_VB"))
                    key = key.Replace("_1 Prefabs_VB", "");
                else if (key.Contains("_2 Projectiles_VB"))
                    key = key.Replace("_2 Projectiles_VB", "");
                if (key.Contains("_3 Effects_VB"))
                    key = key.Replace("_3 Effects_VB", "");
                while (projectiles.ContainsKey(key))
                    key += "-";
                projectiles.Add(key, temp);
            }
        }
        foreach (var i in Resources.FindObjectsOfTypeAll<TFBGames.Projectile>())
        {
            GameObject temp = i.transform.root.gameObject;
            if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("Projectiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
            {
                var key = temp.name;
                if (key.Contains("_1 Prefabs_VB"))
                    key = key.Replace("_1 Prefabs_VB", "");
                else if (key.Contains("_2 Projectiles_VB"))
                    key = key.Replace("_2 Projectiles_VB", "");
                if (key.Contains("_3 Effects_VB"))
                    key = key.Replace("_3 Effects_VB", "");
                while (projectiles.ContainsKey(key))
                    key += "-";
                projectiles.Add(key, temp);
            }
        }
        dicts.Add("projectiles", projectiles);

        var explosions = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<Explosion>())
        {
            GameObject temp = i.transform.root.gameObject;
            // Explosions have no database list. ContainsValue stops a root being added once for
            // each Explosion it holds.
            if (!explosions.ContainsValue(temp))
            {
                var key = temp.name;
                if (key.Contains("_1 Prefabs_VB"))
                    key = key.Replace("_1 Prefabs_VB", "");
                else if (key.Contains("_1 Weapons_VB"))
                    key = key.Replace("_1 Weapons_VB", "");
                if (key.Contains("_4 Moves_VB"))
                    key = key.Replace("_4 Moves_VB", "");
                else if (key.Contains("_2 Projectiles_VB"))
                    key = key.Replace("_2 Projectiles_VB", "");
                if (key.Contains("_3 Effects_VB"))
                    key = key.Replace("_3 Effects_VB", "");
                else if (key.Contains("_0 UnitBases_VB"))
                    key = key.Replace("_0 UnitBases_VB", "");
                while (explosions.ContainsKey(key))
                    key += "-";
                explosions.Add(key, temp);
            }
        }
        dicts.Add("explosions", explosions);

        var effects = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<UnitEffectBase>())
        {
            GameObject temp = i.transform.root.gameObject;
            // Effect keys use the raw root name, with no suffixes removed.
            var key = temp.name;
            while (effects.ContainsKey(key))
                key += "-";
            effects.Add(key, temp);
        }
        dicts.Add("effects", effects);

        var bases = new Dictionary<string, object>();
        foreach (GameObject i in (List<GameObject>)typeof(LandfallUnitDatabase).GetField("UnitBases", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db))
        {
            var key = i.name;
            if (key.Contains("_1 Prefabs_VB"))
                key = key.Replace("_1 Prefabs_VB", "");
            else if (key.Contains("_0 UnitBases_VB"))
                key = key.Replace("_0 UnitBases_VB", "");
            while (bases.ContainsKey(key))
                key += "-";
            bases.Add(key, i);
        }
        foreach (var i in Resources.FindObjectsOfTypeAll<Landfall.TABS.Unit>())
        {
            GameObject temp = i.transform.root.gameObject;
            if (!((List<GameObject>)typeof(LandfallUnitDatabase).GetField("UnitBases", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(temp))
            {
                var key = temp.name;
                if (key.Contains("_1 Prefabs_VB"))
                    key = key.Replace("_1 Prefabs_VB", "");
                else if (key.Contains("_0 UnitBases_VB"))
                    key = key.Replace("_0 UnitBases_VB", "");
                while (bases.ContainsKey(key))
                    key += "-";
                bases.Add(key, temp);
            }
        }
        dicts.Add("bases", bases);

        var blueprints = new Dictionary<string, object>();
        // The current language is read from a private static field and re-applied after the
        // blueprint loop.
        Localizer.Language lang = (Localizer.Language)typeof(Localizer).GetField("m_locale", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        foreach (var i in Resources.FindObjectsOfTypeAll<UnitBlueprint>())
        {
            // Blueprints are keyed by their Name property, not by the Unity object name.
            var key = i.Name;
            while (blueprints.ContainsKey(key))
                key += "-";
            blueprints.Add(key, i);
            // Loaded blueprints missing from the private Units list get Entity.Name set to Name,
            // are appended to that list and are registered with AddUnitWithID.
            if (!((List<UnitBlueprint>)typeof(LandfallUnitDatabase).GetField("Units", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Contains(i))
            {
                i.Entity.Name = i.Name;
                ((List<UnitBlueprint>)typeof(LandfallUnitDatabase).GetField("Units", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db)).Add(i);
                db.AddUnitWithID(i);
            }
        }
        Localizer.SetLanguage(lang);
        dicts.Add("blueprints", blueprints);

        var factions = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<Faction>())
        {
            var key = i.name;
            while (factions.ContainsKey(key))
                key += "-";
            factions.Add(key, i);
        }
        dicts.Add("factions", factions);

        var mats = new Dictionary<string, object>();
        // Every loaded Material, and below every Sprite, is keyed by its raw name.
        foreach (var i in Resources.FindObjectsOfTypeAll<Material>())
        {
            var key = i.name;
            while (mats.ContainsKey(key))
                key += "-";
            mats.Add(key, i);
        }
        dicts.Add("materials", mats);

        var sprites = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<Sprite>())
        {
            var key = i.name;
            while (sprites.ContainsKey(key))
                key += "-";
            sprites.Add(key, i);
        }
        dicts.Add("sprites", sprites);

        var campaigns = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<TABSCampaignAsset>())
        {
            // Campaigns, campaign levels and maps are keyed by their entity name rather than their
            // object name.
            var key = i.Entity.Name;
            while (campaigns.ContainsKey(key))
                key += "-";
            campaigns.Add(key, i);
        }
        dicts.Add("campaigns", campaigns);

        var campaignlevels = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<TABSCampaignLevelAsset>())
        {
            var key = i.Entity.Name;
            while (campaignlevels.ContainsKey(key))
                key += "-";
            campaignlevels.Add(key, i);
        }
        dicts.Add("campaignlevels", campaignlevels);

        var maps = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<MapAsset>())
        {
            var key = i.Entity.Name;
            while (maps.ContainsKey(key))
                key += "-";
            maps.Add(key, i);
        }
        dicts.Add("maps", maps);

        var damageovertimeeffects = new Dictionary<string, object>();
        foreach (var i in Resources.FindObjectsOfTypeAll<DamageOverTimeEffect>())
        {
            var key = i.name;
            while (damageovertimeeffects.ContainsKey(key))
                key += "-";
            damageovertimeeffects.Add(key, i);
        }
        dicts.Add("damageovertimeeffects", damageovertimeeffects);
    }

    /// <summary>
    /// For each entry it writes the index, the key, the component types on the root, then the types
    /// in the whole hierarchy. GetComponentsInChildren includes the root, so root types appear in
    /// both lists. Every value is cast to GameObject, so this is only called for prefab categories.
    /// </summary>
    private StreamWriter PrintComponents(string masterkey, string path)
    {
        if (dicts.ContainsKey(masterkey))
        {
            if (File.Exists(Path.Combine("史莱姆的粘液", path))) return null;
            var sw = File.CreateText(Path.Combine("史莱姆的粘液", path));
            foreach (var i in dicts[masterkey])
            {
                GameObject prefab = (GameObject)i.Value;
                var name = i.Key;
                // The index is the value's position in Values order, which is the index
                // GetSDicByIndex expects while the table is unchanged.
                var ID = dicts[masterkey].Values.ToList().IndexOf(prefab);
                sw.WriteLine(ID);
                sw.WriteLine(name);
                // An exception while listing components is written into the file, and the loop
                // moves on to the next entry.
                try
                {
                    sw.WriteLine("Components:\n{");
                    foreach (var c in prefab.GetComponents<Component>()) sw.WriteLine("\t" + c.GetType().ToString());
                    sw.WriteLine("}\nChildren:\n{");
                    foreach (var c in prefab.GetComponentsInChildren<Component>()) sw.WriteLine("\t" + c.GetType().ToString());
                    sw.WriteLine("}");
                }
                catch (Exception e)
                {
                    sw.WriteLine(e.ToString());
                }
                sw.WriteLine("");
            }
            // The returned writer is already closed. It is non-null only when a file was written,
            // and PrintSDic ignores it.
            sw.Close();
            return sw;
        }
        Debug.Log("[VALDAVEL] Couldn't print the contents of '" + masterkey + "' because it doesn't exist!");
        return null;
    }

    /// <summary>
    /// Writes each base's index with its full object name, including any suffix the key had
    /// removed.
    /// </summary>
    private StreamWriter PrintBaseNames()
    {
        if (!File.Exists(Path.Combine("史莱姆的粘液", "t.txt")))
        {
            var sw = File.CreateText(Path.Combine("史莱姆的粘液", "t.txt"));
            foreach (var i in dicts["bases"])
            {
                GameObject prefab = (GameObject)i.Value;
                var ID = dicts["bases"].Values.ToList().IndexOf(prefab);
                sw.WriteLine(ID);
                sw.WriteLine(prefab.name);
                sw.WriteLine("");
            }
            sw.Close();
            return sw;
        }
        return null;
    }

    /// <summary>
    /// For each entry it writes the index, the key, an English display name when one is found, and
    /// the numeric ID that GetSDicByID compares.
    /// </summary>
    private StreamWriter PrintSDicPart(string masterkey, string path)
    {
        if (dicts.ContainsKey(masterkey))
        {
            if (File.Exists(Path.Combine("史莱姆的粘液", path))) return null;
            var sw = File.CreateText(Path.Combine("史莱姆的粘液", path));
            sw.WriteLine("\n------------------");
            sw.WriteLine("Keys in '" + masterkey + "' :");
            sw.WriteLine("------------------\n");
            sw.WriteLine("");
            foreach (var i in dicts[masterkey])
            {
                var o = i.Value;
                var key = i.Key;
                var ID = dicts[masterkey].Values.ToList().IndexOf(o);
                sw.WriteLine(ID);
                sw.WriteLine(key);
                // The name lookup order for non-factions is: for bases, the Unit's entity name;
                // otherwise the key itself; then a root CharacterItem's entity name. Factions use
                // their own entity name.
                if (masterkey != "factions")
                {
                    if (masterkey == "bases" && Localizer.GetLanguage(Localizer.Language.English).ContainsKey(((GameObject)dicts[masterkey][key]).GetComponent<Landfall.TABS.Unit>().Entity.Name))
                        sw.WriteLine(Localizer.GetLanguage(Localizer.Language.English)[((GameObject)dicts[masterkey][key]).GetComponent<Landfall.TABS.Unit>().Entity.Name]);
                    else if (Localizer.GetLanguage(Localizer.Language.English).ContainsKey(key))
                        sw.WriteLine(Localizer.GetLanguage(Localizer.Language.English)[key]);
                    else if (o is GameObject && ((GameObject)dicts[masterkey][key]).GetComponent<CharacterItem>() && Localizer.GetLanguage(Localizer.Language.English).ContainsKey(((GameObject)dicts[masterkey][key]).GetComponent<CharacterItem>().Entity.Name)) sw.WriteLine(Localizer.GetLanguage(Localizer.Language.English)[((GameObject)dicts[masterkey][key]).GetComponent<CharacterItem>().Entity.Name]);
                }
                else
                    if (Localizer.GetLanguage(Localizer.Language.English).ContainsKey(((Faction)dicts[masterkey][key]).Entity.Name))
                    sw.WriteLine(Localizer.GetLanguage(Localizer.Language.English)[((Faction)dicts[masterkey][key]).Entity.Name]);
                if (o is GameObject)
                {
                    GameObject prefab = (GameObject)o;
                    var projectile = prefab.GetComponentInChildren<TFBGames.Projectile>();
                    var entity = prefab.GetComponentInChildren<IDatabaseEntity>();
                    // This uses the same precedence as GetSDicByID, so a printed ID finds this
                    // entry there unless an earlier entry shares the ID.
                    if (projectile) sw.WriteLine(projectile.PrefabId);
                    else if (entity != null) sw.WriteLine(entity.Entity.GUID.m_ID);
                }
                else if (o is IDatabaseEntity)
                    sw.WriteLine(((IDatabaseEntity)o).Entity.GUID.m_ID);
                sw.WriteLine("");
            }
            sw.Close();
            return sw;
        }
        Debug.Log("[VALDAVEL] Couldn't print the contents of '" + masterkey + "' because it doesn't exist!");
        return null;
    }

    /// <summary>
    /// Lists every loaded SoundBank's categories with the soundRef of each sound, one block per
    /// category.
    /// </summary>
    private StreamWriter PrintSounds()
    {
        if (!File.Exists(Path.Combine("史莱姆的粘液", "Sounds.txt")))
        {
            var sw = File.CreateText(Path.Combine("史莱姆的粘液", "Sounds.txt"));
            sw.WriteLine("");
            foreach (SoundBank soundBank in Resources.FindObjectsOfTypeAll<SoundBank>())
            {
                foreach (SoundBankCategory category in soundBank.Categories)
                {
                    sw.WriteLine(category.categoryName + "\n{");
                    foreach (SoundEffectInstance sound in category.soundEffects)
                        sw.WriteLine("\t" + sound.soundRef);
                    sw.WriteLine("}\n");
                }
            }
            sw.Close();
            return sw;
        }
        return null;
    }

    /// <summary>
    /// Copies Values into a new list on each call. An index outside the range throws, and so does
    /// an unknown masterkey.
    /// </summary>
    public static object GetSDicByIndex(string masterkey, int index)
    {
        return dicts[masterkey].Values.ToList()[index];
    }
}
