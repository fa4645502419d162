/*
 * Spawns prefabs and unit blueprints at this object's position on two separate timers: one for
 * objects (the o_ fields) and one for units (the u_ fields). Each frame, UpdateCounters advances
 * each timer's start-delay counter and then its cooldown counter, but only while the child
 * ProjectileHit's done flag matches that timer's TriggerType. Update then fires any timer whose
 * cooldown counter has passed its cooldown and spawns every entry of that timer's array. Start
 * must find both a child ProjectileHit and a TeamHolder, or the component destroys itself.
 */
using TFBGames;
using Landfall.TABS;
using UnityEngine;

public class USpawner : MonoBehaviour
{
    public GameObject[] objectsToSpawn;
    public UnitBlueprint[] unitsToSpawn;

    /// <summary>
    /// Still counts time only while projectileHit.done is true, Moving only while it is false, and
    /// All counts every frame.
    /// </summary>
    public enum TriggerType
    {
        Still,
        Moving,
        All
    }

    private ProjectileHit projectileHit;
    private TeamHolder teamHolder;

    /// <summary>
    /// Seconds of qualifying time between bursts; the counter must strictly exceed this value
    /// before a burst fires.
    /// </summary>
    public float u_cd = 1;
    public float o_cd = 1;
    private float u_counter = 0;
    private float o_counter = 0;
    public TriggerType u_triggerType = TriggerType.All;
    public TriggerType o_triggerType = TriggerType.All;

    /// <summary>
    /// Maximum number of bursts per timer; each burst spawns the whole array, so 1000 bursts of 3
    /// prefabs gives up to 3000 instances.
    /// </summary>
    public int u_numOfObjects = 1000;
    public int o_numOfObjects = 1000;
    private int u_iterations;
    private int o_iterations;
    /// <summary>
    /// Seconds of qualifying time that must pass before the cooldown counter starts growing.
    /// </summary>
    public float u_startDelay;
    public float o_startDelay;
    private float u_startDelayCounter = 0;
    private float o_startDelayCounter = 0;

    private void Start()
    {
        ProjectileHit tempProjectileHit = GetComponentInChildren<ProjectileHit>();
        TeamHolder tempTeamHolder = GetComponent<TeamHolder>();

        if (tempProjectileHit && tempTeamHolder)
        {
            projectileHit = tempProjectileHit;
            teamHolder = tempTeamHolder;
        }
        else
        {
            Debug.Log("[UModLoader] USpawner couldn't find required components, destroying...");
            Destroy(this);
        }
    }

    private void Update()
    {
        UpdateCounters();

        if (o_counter > o_cd && objectsToSpawn != null && objectsToSpawn.Length > 0 && o_iterations < o_numOfObjects)
        {
            // The counter is reset to zero rather than reduced by the cooldown, so any time past
            // the cooldown is dropped.
            o_counter = 0;
            o_iterations++;
            for (int i = 0; i < objectsToSpawn.Length; i++) Instantiate(objectsToSpawn[i], transform.position, transform.rotation);
        }

        if (u_counter > u_cd && unitsToSpawn != null && unitsToSpawn.Length > 0 && u_iterations < u_numOfObjects)
        {
            u_counter = 0;
            u_iterations++;
            // Units join the team read from the TeamHolder found in Start.
            for (int i = 0; i < unitsToSpawn.Length; i++) unitsToSpawn[i].Spawn(transform.position, transform.rotation, teamHolder.team, 1f);
        }
    }

    private void UpdateCounters()
    {
        // The start-delay counters are never reset, so once a delay has passed it stays passed.
        if ((o_triggerType == TriggerType.Moving && !projectileHit.done) || (o_triggerType == TriggerType.Still && projectileHit.done) || o_triggerType == TriggerType.All)
            o_startDelayCounter += Time.deltaTime;
        if ((u_triggerType == TriggerType.Moving && !projectileHit.done) || (u_triggerType == TriggerType.Still && projectileHit.done) || u_triggerType == TriggerType.All)
            u_startDelayCounter += Time.deltaTime;

        // A cooldown counter grows only when its trigger matches and its delay has passed. For
        // example, with Still and a 2 s delay, the counter starts 2 s after the projectile is
        // done.
        if ((o_triggerType == TriggerType.Moving && !projectileHit.done && o_startDelayCounter > o_startDelay) || (o_triggerType == TriggerType.Still && projectileHit.done && o_startDelayCounter > o_startDelay) || (o_triggerType == TriggerType.All && o_startDelayCounter > o_startDelay))
            o_counter += Time.deltaTime;
        if ((u_triggerType == TriggerType.Moving && !projectileHit.done && u_startDelayCounter > u_startDelay) || (u_triggerType == TriggerType.Still && projectileHit.done && u_startDelayCounter > u_startDelay) || (u_triggerType == TriggerType.All && u_startDelayCounter > u_startDelay))
            u_counter += Time.deltaTime;
    }
}
