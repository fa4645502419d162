// Stand-in for the game's own code (TABS): only the types and members the mod calls, filled by the host's part.
using System.Collections.Generic;
using UnityEngine;

namespace TFBGames
{
    public class Projectile : MonoBehaviour
    {
        public int PrefabId;
    }
}

namespace Landfall.TABS
{
    public struct DatabaseID
    {
        public int m_ID;
    }

    public class DatabaseEntity
    {
        public string Name = "";
        public DatabaseID GUID;
    }

    public interface IDatabaseEntity
    {
        DatabaseEntity Entity { get; }
    }

    public class LandfallUnitDatabase : ScriptableObject
    {
        private static LandfallUnitDatabase database;

        internal List<GameObject> Weapons = new List<GameObject>();
        internal List<GameObject> CharacterProps = new List<GameObject>();
        internal List<GameObject> CombatMoves = new List<GameObject>();
        internal List<GameObject> Projectiles = new List<GameObject>();
        internal List<GameObject> UnitBases = new List<GameObject>();
        internal List<UnitBlueprint> Units = new List<UnitBlueprint>();
        internal Dictionary<int, UnitBlueprint> UnitsByID = new Dictionary<int, UnitBlueprint>();

        public static LandfallUnitDatabase GetDatabase()
        {
            return database ?? (database = new LandfallUnitDatabase());
        }

        public void AddUnitWithID(UnitBlueprint unit)
        {
            UnitsByID[unit.Entity.GUID.m_ID] = unit;
        }
    }

    public class CharacterItem : MonoBehaviour, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }

    public class WeaponItem : CharacterItem
    {
    }

    public class PropItem : CharacterItem
    {
    }

    public class SpecialAbility : CharacterItem
    {
    }

    public class ProjectileEntity : MonoBehaviour
    {
    }

    public class Explosion : MonoBehaviour
    {
    }

    public class UnitEffectBase : MonoBehaviour
    {
    }

    public class Unit : MonoBehaviour, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }

    public enum Team
    {
        Red,
        Blue
    }

    public class TeamHolder : MonoBehaviour
    {
        public Team team;
    }

    public class ProjectileHit : MonoBehaviour
    {
        public bool done;
    }

    public class UnitBlueprint : ScriptableObject, IDatabaseEntity
    {
        public string Name;

        public DatabaseEntity Entity { get; } = new DatabaseEntity();

        // Puts a unit of this blueprint and team into the world where it is asked.
        public void Spawn(Vector3 position, Quaternion rotation, Team team, float size)
        {
            var unit = new GameObject(Name);
            unit.transform.position = position;
            unit.transform.rotation = rotation;
            unit.AddComponent<Unit>();
            unit.AddComponent<TeamHolder>().team = team;
        }
    }

    public class DamageOverTimeEffect : ScriptableObject
    {
    }

    public class SoundBank : ScriptableObject
    {
        public SoundBankCategory[] Categories;
    }

    public class SoundBankCategory
    {
        public string categoryName;
        public SoundEffectInstance[] soundEffects;
    }

    public class SoundEffectInstance
    {
        public string soundRef;
    }

    public static class Localizer
    {
        public enum Language
        {
            English
        }

        private static Language m_locale;
        private static readonly Dictionary<Language, Dictionary<string, string>> languages = new Dictionary<Language, Dictionary<string, string>>();

        public static Dictionary<string, string> GetLanguage(Language language)
        {
            if (!languages.ContainsKey(language)) languages[language] = new Dictionary<string, string>();
            return languages[language];
        }

        public static string GetSinglePhrase(string key)
        {
            string phrase;
            return GetLanguage(m_locale).TryGetValue(key, out phrase) ? phrase : null;
        }

        public static void SetLanguage(Language language)
        {
            m_locale = language;
        }
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class Faction : ScriptableObject, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }
}

namespace Landfall.TABS.Workshop
{
    public class TABSCampaignAsset : ScriptableObject, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }

    public class TABSCampaignLevelAsset : ScriptableObject, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }

    public class MapAsset : ScriptableObject, IDatabaseEntity
    {
        public DatabaseEntity Entity { get; } = new DatabaseEntity();
    }
}
