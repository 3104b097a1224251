/*
 * Drives a bot each frame with its NavMeshAgent. It finds the nearest collider on the Entity layer
 * within 50 units and, if there is one, may chase it and fire through the StageTwoBotShooting
 * component once it is in range. With nothing nearby and the current path nearly done, it picks a
 * new goal. That goal is a random health spawn point when health is under 50, a random ammo spawn
 * point when reserve ammo is under 30, or else a random waypoint. PassiveState first runs through
 * a delayed Invoke from Start, then every Update via StateContainer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
public class StageTwoBotPathfinding : MonoBehaviour
{

    public bool gameState;
    public bool meshEnabled;

    public float speed = 3.0f;
    public float lookRange = 40f;
    public float lookSphereCastRadius = 1f;
    public float attackRange = 15f;
    public float searchDuration = 4f;
    public float searchingTurnSpeed = 120f;

    /// <summary>
    /// Horizontal (XZ) distance to closestEntity, which DetectState compares against 5 and against
    /// attackRange.
    /// </summary>
    public float closestMag;
    public float difX;
    public float difZ;

    public Transform eyes;
    public GameObject closestEntity;
    public GameObject[] players;
    public StageTwoBotHealth botLifeStats;
    public StageTwoBotShooting shoot;
    public HealthPickupSpawnManager healthList;
    public AmmoPickupSpawnManager ammoList;
    public WaypointManager waypointList;
    public NavMeshAgent agent;

    private Vector3 waypointDestinationPos;
    private Vector3 healthDestinationPos;
    private Vector3 armourDestinationPos;
    private Vector3 ammoDestinationPos;
    private Vector3 musicDestinationPos;

    void Start()
    {
        eyes = gameObject.transform.Find("Eyes");
        botLifeStats = gameObject.GetComponent<StageTwoBotHealth>();
        shoot = gameObject.GetComponentInChildren<StageTwoBotShooting>();
        players = GameObject.Find("StageTwoSpawningSystem").GetComponent<StageTwoPlayerSpawnManager>().playerList;
        healthList = GameObject.Find("StageTwoSpawningSystem").GetComponent<HealthPickupSpawnManager>();
        ammoList = GameObject.Find("StageTwoSpawningSystem").GetComponent<AmmoPickupSpawnManager>();
        waypointList = GameObject.Find("WaypointSystem").GetComponent<WaypointManager>();
        agent = GetComponent<NavMeshAgent>();
        Invoke("StateContainer", 0.1f);
    }

    void AttackState(GameObject enemy)
    {
        Debug.Log("Attack Initiated");
        // The cooldown timer belongs to StageTwoBotShooting and advances in that component's
        // Update.
        if(shoot.timer >= shoot.timeBetweenBullets && shoot.botCurrentMagAmmo > 0)
        {
            shoot.Shoot();
        }

        // Reload only moves what the reserve holds, so with an empty reserve the magazine stays at
        // zero.
        if(shoot.botCurrentMagAmmo == 0)
        {
            shoot.Reload();
        }
    }

    IEnumerator Flee(GameObject enemy)
    {
        yield return null;
    }

    IEnumerator DetectState(GameObject enemy)
    {
        bool enemyAgent = enemy.GetComponent<NavMeshAgent>().enabled;

        if(enemy == null)
        {
            yield return null;
        }
        // Chases only while the target's agent is enabled and the target is at least 5 units away.
        // The player disables its own agent when its health reaches zero.
        if(enemyAgent == true && closestMag >= 5f)
        {
            agent.SetDestination(enemy.transform.position);
        }
        else
        {
            yield return null;
        }

        if(closestMag <= attackRange)
        {
            AttackState(enemy);
            yield return null;
        }
        yield return null;
    }

    void findHealthState()
    {
        healthDestinationPos = healthList.spawnPoints[Random.Range(0, healthList.spawnPoints.Length)].position;

        agent.SetDestination(healthDestinationPos);
    }

    void findArmourState()
    {
    }

    void findAmmoState()
    {
        ammoDestinationPos = ammoList.spawnPoints[Random.Range(0, ammoList.spawnPoints.Length)].position;

        agent.SetDestination(ammoDestinationPos);
    }

    public void PassiveState()
    {
        int oldLayer = gameObject.layer;
        // Layer 2 is Unity's Ignore Raycast layer. Moving the bot there keeps its own collider out
        // of the Entity-layer overlap, and the old layer is restored afterwards.
        gameObject.layer = 2;
        Collider[] colliders = Physics.OverlapSphere(gameObject.transform.position, 50, LayerMask.GetMask("Entity"));
        float recordMag = 1000f;
        closestEntity = null;
        if (colliders.Length > 0)
        {
            // Keeps the smallest XZ distance. For example, hits at 12 and 7 units leave recordMag
            // at 7 and closestEntity set to the second collider's object.
            for (int i = 0; i < colliders.Length; i++)
            {
                difX = gameObject.transform.position.x - colliders[i].transform.position.x;
                difZ = gameObject.transform.position.z - colliders[i].transform.position.z;
                Vector3 flatVector3 = new Vector3(difX, 0, difZ);
                closestMag = flatVector3.magnitude;
                if (closestMag < recordMag)
                {
                    recordMag = closestMag;
                    closestEntity = colliders[i].gameObject;
                }
            }
            // Each loop pass overwrote closestMag, so the minimum is put back here.
            closestMag = recordMag;
        }
        gameObject.layer = oldLayer;

        if (closestEntity != null)
        {
            StartCoroutine(DetectState(closestEntity));
        }
        else if (agent.remainingDistance < 0.5f)
        {
            if(closestMag <= 5f)
            {
                StartCoroutine(Flee(closestEntity));
            }

            float randomFloat = Random.value;

            // Low health wins over low ammo: a bot with 40 health and 10 reserve ammo still goes
            // for a health spawn point.
            if(botLifeStats.botCurrentHealth < 50)
            {
                findHealthState();
            }

            else if(shoot.botCurrentTotalAmmo < 30)
            {
                findAmmoState();
            }
            else
            {
                waypointDestinationPos = waypointList.waypoints[Random.Range(0, waypointList.waypoints.Length)].position;
                agent.SetDestination(waypointDestinationPos);
            }
        }
    }

    public void StateContainer()
    {
        PassiveState();
    }

    void Update()
    {
        StateContainer();
    }
}
