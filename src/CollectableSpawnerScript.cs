/*
 * Decides when power-up collectables appear and runs the timers of the three effects they grant,
 * through a static instance that other scripts write to. Collectables set the active flags and
 * timers, and Update counts the timers down and clears each flag at zero. The first spawn waits
 * until the player has survived 60 seconds. After that, the spawner rolls once per second while no
 * effect is active, with odds that rise with time and with points earned since the last spawn.
 */
using UnityEngine;

public class CollectableSpawnerScript : MonoBehaviour
{
    [SerializeField] private GameObject CollectablePrefab;
    public static CollectableSpawnerScript collectablespawnerscript;
    public float SpawnChance;
    public bool isGroundValueActive;
    public float GroundValueTimer;
    public bool isZeroGravityActive;
    public float ZeroGravityTimer;
    public bool isPacManActive;
    public float PacManTimer;
    public float TimeSinceLastCollectableSpawned;
    public float TimeSinceSpawnChance;
    public int PointsSinceLastCollectableSpawned;
    public int PointsRedeemed;
    public bool PlayerIntroducedToCollectable;
    // Start is called before the first frame update
    void Start()
    {
        collectablespawnerscript = this;
        SpawnChance = 0;
        isGroundValueActive = false;
        GroundValueTimer = 0;
        isZeroGravityActive = false;
        ZeroGravityTimer = 0;
        isPacManActive = false;
        PacManTimer = 0;
        TimeSinceLastCollectableSpawned = 0;
        TimeSinceSpawnChance = 0;
        PointsSinceLastCollectableSpawned = 0;
        PointsRedeemed = 0;
        PlayerIntroducedToCollectable = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(PointsRedeemed < Main.main.Points)
        {
            // Points earned since the last spawn are the total points minus the points already
            // credited to earlier spawns.
            PointsSinceLastCollectableSpawned = Main.main.Points - PointsRedeemed; //PointsSinceLastCollectable for triggering collectable spawn
        }
        // The first spawn happens unconditionally once the player has lived 60 seconds.
        if(PlayerController.playercontroller.TimeAlive > 60f && PlayerIntroducedToCollectable == false) //Introduce the player to the Collectable/Purpose of the Collectable on the first one spawned
        {
            SpawnCollectable();
            PlayerIntroducedToCollectable = true;
        }
        // The introduction needs 60 seconds, so once it has happened the 45-second condition is
        // already met, and this branch runs whenever no effect is active.
        if(PlayerController.playercontroller.TimeAlive > 45f && PlayerIntroducedToCollectable == true && collectablespawnerscript.isGroundValueActive == false && collectablespawnerscript.isZeroGravityActive == false && collectablespawnerscript.isPacManActive == false)
        {
            TimeSinceLastCollectableSpawned += Time.deltaTime;
            if(TimeSinceLastCollectableSpawned > 5f)
            {
                TimeSinceSpawnChance += Time.deltaTime;
                // Rolls happen at most once per second, and only after 5 quiet seconds since the
                // last spawn.
                if(TimeSinceSpawnChance > 1)
                {
                    if(TimeSinceLastCollectableSpawned > 60)//Forces Collectable to spawn after 60 seconds
                    {
                        SpawnCollectable();
                    }
                    else
                    {
                        SpawnChance = (int)System.Math.Ceiling(TimeSinceLastCollectableSpawned + PointsSinceLastCollectableSpawned);
                        // The roll succeeds with probability SpawnChance / (2000 + SpawnChance).
                        // For example, 20 seconds and 30 points give 50, a chance of 50/2050, or
                        // about 2.4%.
                        if((Random.Range(0f, 2000f+SpawnChance)) > 2000f)
                        {
                            SpawnCollectable();
                        }
                        TimeSinceSpawnChance = 0;
                    }
                }
            }
        }
        if(isGroundValueActive == true)
        {
            GroundValueTimer -= Time.deltaTime;
            if(GroundValueTimer <= 0)
            {
                isGroundValueActive = false;
            }
        }
        if(isZeroGravityActive == true)
        {
            ZeroGravityTimer -= Time.deltaTime;
            if(ZeroGravityTimer <= 0)
            {
                // Restores Main's gravity when the timer runs out. Until then, each frame holds
                // gravity at one tenth of that value.
                Physics2D.gravity = new Vector3(0, Main.main.Gravity, 0);
                isZeroGravityActive = false;
            }
            else
            {
                Physics2D.gravity = new Vector3(0, (Main.main.Gravity/10), 0);
            }
        }
        if(isPacManActive == true)
        {
            PacManTimer -= Time.deltaTime;
            if(PacManTimer <= 0)
            {
                isPacManActive = false;
            }
        }
    }
    private void SpawnCollectable()
    {
        SpawnChance = 0;
        TimeSinceLastCollectableSpawned = 0;
        // Crediting the pending points here restarts the next spawn's odds from zero points.
        PointsRedeemed += PointsSinceLastCollectableSpawned;
        PointsSinceLastCollectableSpawned = 0;
        Instantiate(CollectablePrefab, new Vector2(-11, -1), Quaternion.identity);
    }
}
