/*
 * Checks the catalog that VALDAVELLoader builds from a world set up once in LoaderWorld and shared
 * by every test in the class through the xUnit class fixture. The fixture writes a file first,
 * moves the working directory to the parent of the catalog folder, registers two weapons and a
 * projectile in the database, leaves a third weapon only as a live object, and calls GetInstance
 * last; the tests only read what that call produced. The database and the object list are global,
 * so everything made here also stays visible to the spawner tests.
 */
using System.IO;
using System.Linq;
using Landfall.TABS;
using TFBGames;
using UnityEngine;
using Xunit;

// The stand-in's world and the catalog are global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoaderWorld
{
    /// <summary>
    /// A fresh random folder under the temp path, ending in a non-ASCII name; the tests read the
    /// loader's files from it.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "史莱姆的粘液");
    public readonly LandfallUnitDatabase Db = LandfallUnitDatabase.GetDatabase();
    public readonly GameObject Sword, SecondSword, Spear, Arrow;
    public readonly UnitBlueprint Blueprint = new UnitBlueprint { Name = "Paladin" };
    public readonly VALDAVELLoader Loader;

    public LoaderWorld()
    {
        Directory.CreateDirectory(Folder);
        // Written before the loader runs, so a later test can check that an existing file is left
        // as it was.
        File.WriteAllText(Path.Combine(Folder, "Sprites.txt"), "kept");
        // Folder sits directly under this working directory, which is where the tests expect the
        // catalog files to appear.
        Directory.SetCurrentDirectory(Path.GetDirectoryName(Folder));
        Db.Weapons.Add(Sword = Item("Sword_1 Weapons_VB", 11));
        Db.Weapons.Add(SecondSword = Item("Sword", 12));
        // Not added to Db.Weapons, yet the tests expect it in the weapons catalog.
        Spear = Item("Spear_1 Weapons_VB", 13);
        // Gives Sword a localization key whose English phrase the weapons file is expected to
        // show.
        Sword.GetComponent<CharacterItem>().Entity.Name = "WEAPON_SWORD";
        Localizer.GetLanguage(Localizer.Language.English)["WEAPON_SWORD"] = "Sword of Truth";
        Db.Projectiles.Add(Arrow = new GameObject("Arrow"));
        Arrow.AddComponent<TFBGames.Projectile>().PrefabId = 77;
        Blueprint.Entity.GUID.m_ID = 21;
        new Material { name = "Steel" };
        Loader = VALDAVELLoader.GetInstance();
    }

    static GameObject Item(string name, int id)
    {
        var item = new GameObject(name);
        item.AddComponent<WeaponItem>().Entity.GUID.m_ID = id;
        return item;
    }
}

public class LoaderTests : IClassFixture<LoaderWorld>
{
    readonly LoaderWorld world;

    public LoaderTests(LoaderWorld world)
    {
        this.world = world;
    }

    [Fact]
    public void GetInstanceBuildsTheCatalogOnce()
    {
        Assert.Same(world.Loader, VALDAVELLoader.GetInstance());
        var weapons = VALDAVELLoader.SDic["weapons"];
        Assert.Same(world.Sword, weapons["Sword"]);
        // Sword_1 Weapons_VB is expected under plain "Sword", and the second weapon, already named
        // "Sword", under "Sword-", so a clashing key is expected to get a trailing dash.
        Assert.Same(world.SecondSword, weapons["Sword-"]);
        Assert.Same(world.Spear, weapons["Spear"]);
        // The fixture never adds the blueprint to the database, so this expects the loader to have
        // added it and to have copied its Name into the entity.
        Assert.Contains(world.Blueprint, world.Db.Units);
        Assert.Equal("Paladin", world.Blueprint.Entity.Name);
    }

    [Fact]
    public void CatalogFilesAreWrittenOnce()
    {
        // Each weapon is expected as index, key, English phrase and GUID id on separate lines:
        // here 0, Sword, Sword of Truth, 11.
        Assert.Contains("0\nSword\nSword of Truth\n11\n", File.ReadAllText(Path.Combine(world.Folder, "Weapons.txt")));
        Assert.Contains("Arrow\n77\n", File.ReadAllText(Path.Combine(world.Folder, "Projectiles.txt")));
        Assert.Contains("Steel", File.ReadAllText(Path.Combine(world.Folder, "Materials.txt")));
        Assert.Equal("kept", File.ReadAllText(Path.Combine(world.Folder, "Sprites.txt")));
    }

    [Fact]
    public void GetSDicByIDFindsPrefabIdOrGuid()
    {
        // Projectiles are matched by PrefabId, weapons and blueprints by their entity GUID, and an
        // unknown id gives null.
        Assert.Same(world.Arrow, VALDAVELLoader.GetSDicByID("projectiles", 77));
        Assert.Same(world.SecondSword, VALDAVELLoader.GetSDicByID("weapons", 12));
        Assert.Same(world.Blueprint, VALDAVELLoader.GetSDicByID("blueprints", 21));
        Assert.Null(VALDAVELLoader.GetSDicByID("weapons", 999));
    }

    [Fact]
    public void GetSDicByIndexGivesTheEntryAtThatIndex()
    {
        // Index 1 is expected to be the second key of the weapons catalog in insertion order, the
        // renamed duplicate.
        Assert.Same(VALDAVELLoader.SDic["weapons"]["Sword-"], VALDAVELLoader.GetSDicByIndex("weapons", 1));
    }
}
