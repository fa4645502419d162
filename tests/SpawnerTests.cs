/*
 * Drives USpawner through the frame loop of Time.Frame and counts what it produced. Each test
 * builds projectiles with the Projectile helper, which gives them a Blue team, a ProjectileHit,
 * one object and one same-named blueprint to spawn and a 0.5 s cooldown for both, then runs frames
 * of 0.3 s each. Spawned objects are counted by their "(Clone)" name, so units, named plainly
 * after their blueprint, never add to that count.
 */
using System.Linq;
using Landfall.TABS;
using UnityEngine;
using Xunit;

public class SpawnerTests
{
    /// <summary>
    /// team and hit let a test leave out the TeamHolder or the ProjectileHit that the spawner
    /// needs.
    /// </summary>
    static USpawner Projectile(string spawn, bool team = true, bool hit = true)
    {
        var projectile = new GameObject("Projectile");
        if (team) projectile.AddComponent<TeamHolder>().team = Team.Blue;
        if (hit) projectile.AddComponent<ProjectileHit>();
        var spawner = projectile.AddComponent<USpawner>();
        spawner.objectsToSpawn = new[] { new GameObject(spawn) };
        spawner.unitsToSpawn = new[] { new UnitBlueprint { Name = spawn } };
        spawner.o_cd = spawner.u_cd = 0.5f;
        return spawner;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Time.Frame(0.3f);
    }

    static int Spawned(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().Count(g => g.name == name + "(Clone)");
    }

    [Fact]
    public void SpawnsObjectsAndUnitsInTheProjectilesTeamUpToTheCount()
    {
        var spawner = Projectile("Spark");
        spawner.o_numOfObjects = spawner.u_numOfObjects = 3;
        Frames(20);
        Assert.Equal(3, Spawned("Spark"));
        var units = Resources.FindObjectsOfTypeAll<Unit>().Where(u => u.name == "Spark").ToList();
        Assert.Equal(3, units.Count);
        Assert.All(units, u => Assert.Equal(Team.Blue, u.GetComponent<TeamHolder>().team));
    }

    [Fact]
    public void TriggerTypeAndStartDelayGateSpawning()
    {
        var still = Projectile("Still");
        still.o_triggerType = USpawner.TriggerType.Still;
        var moving = Projectile("Moving");
        moving.o_triggerType = USpawner.TriggerType.Moving;
        var late = Projectile("Late");
        late.o_startDelay = 2;
        Frames(6);
        // With 0.3 s frames and 0.5 s cooldowns, after 6 frames (1.8 s) Moving has 3 sparks,
        // Still, not yet hit, has none, and Late, held by its 2 s delay, has none either.
        Assert.Equal(new[] { 0, 3, 0 }, new[] { Spawned("Still"), Spawned("Moving"), Spawned("Late") });
        Frames(4);
        // After 10 frames (3 s) Moving reaches 5 and Late, now past its delay, has 2.
        Assert.Equal(new[] { 0, 5, 2 }, new[] { Spawned("Still"), Spawned("Moving"), Spawned("Late") });
        still.GetComponent<ProjectileHit>().done = moving.GetComponent<ProjectileHit>().done = true;
        Frames(10);
        // Once both count as hit, Still spawns 5 in ten more frames while Moving stays at 5.
        Assert.Equal(new[] { 5, 5 }, new[] { Spawned("Still"), Spawned("Moving") });
    }

    [Fact]
    public void DestroysItselfWithoutTeamHolderOrProjectileHit()
    {
        var noTeam = Projectile("NoTeam", team: false);
        var noHit = Projectile("NoHit", hit: false);
        Frames(10);
        // The implicit bool conversion is false for a destroyed object, so these asserts show each
        // spawner removed itself.
        Assert.False(noTeam);
        Assert.False(noHit);
        Assert.Null(noHit.gameObject.GetComponent<USpawner>());
        Assert.Equal(0, Spawned("NoTeam") + Spawned("NoHit"));
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<Unit>(), u => u.name.StartsWith("No"));
    }
}
