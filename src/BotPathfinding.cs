/*
 * Drives a bot's behaviour from a per-frame scan of nearby Entity colliders. PassiveState finds
 * the nearest entity on the ground plane; if one exists, it starts DetectState, which chases it
 * and, within attackRange, fires through BotShooting. With nobody near and the current path nearly
 * done, the bot picks a new goal: health or ammo spawn points when low, otherwise a music pickup
 * point or a waypoint at random. closestMag is shared between the scan and DetectState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public class BotPathfinding : MonoBehaviour {

    public float speed = 3f;
    public float lookRange = 40f;
    public float lookSphereCastRadius = 1f;
    public float attackRange = 15f;
    public float searchDuration = 4f;
    public float searchingTurnSpeed = 120f;

    public bool gameState;
    public bool meshEnabled;


    public float closestMag;
    public float difX;
    public float difZ;

    public Transform eyes;
    public GameObject closestEntity;
    public GameObject[] players;
    public BotHealth botLifeStats;
    public BotShooting shoot;
    public HealthPickupSpawnManager healthList;
    public AmmoPickupSpawnManager ammoList;
    public WaypointManager waypointList;
    public MusicPickupSpawnManager musicList;

    public UnityEngine.AI.NavMeshAgent agent;

    private Vector3 waypointDestinationPos;
    private Vector3 healthDestinationPos;
    private Vector3 armourDestinationPos;
    private Vector3 ammoDestinationPos;
    private Vector3 musicDestinationPos;

    void AttackState(GameObject enemy)
    {
        Debug.Log("Attack Initiated");
        // Fires only when the shot cooldown has elapsed and the magazine has rounds; an empty
        // magazine reloads from the reserve instead.
        if (shoot.timer >= shoot.timeBetweenBullets && shoot.botCurrentMagAmmo > 0)
        {
            shoot.Shoot();
        }

        if (shoot.botCurrentMagAmmo == 0)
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
        // Chasing needs the target's NavMeshAgent enabled and at least 5 units of distance; each
        // yield return null only waits a frame and then continues, so the attack check still runs.
        bool enemyAgent = enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled;

        if (enemy == null)
            yield return null;

        if (enemyAgent == true && closestMag >= 5f)
        {
            agent.SetDestination(enemy.transform.position);
        }
        else
            yield return null;

        if (closestMag <= attackRange)
        {
            AttackState(enemy);
            yield return null;
        }

        yield return null;
    }

    void findHealthState()
    {
        // Random.Range with ints excludes the upper bound, so the index always falls inside the
        // array while it is non-empty.
        healthDestinationPos = healthList.spawnPoints[UnityEngine.Random.Range(0, healthList.spawnPoints.Length)].position;

        agent.SetDestination(healthDestinationPos);
    }

    void findArmourState()
    {

    }

    void findAmmoState()
    {
        ammoDestinationPos = ammoList.spawnPoints[UnityEngine.Random.Range(0, ammoList.spawnPoints.Length)].position;

        agent.SetDestination(ammoDestinationPos);
    }

    void findMusicState()
    {
        musicDestinationPos = musicList.spawnPoints[UnityEngine.Random.Range(0, musicList.spawnPoints.Length)].position;
        agent.SetDestination(musicDestinationPos);
    }

    public void PassiveState()
    {
        int gameObjectLayerCache = gameObject.layer;

        // Layer 2 is outside the Entity mask, so the bot's own collider drops out of the overlap
        // test until the layer is restored below.
        gameObject.layer = 2;

        Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, 50, LayerMask.GetMask("Entity"));
        //Create a variable of a mockRange value

        float mockRange = 1000f;

        closestEntity = null;

        if (hitColliders.Length > 0)
        {
            for (int i = 0; i < hitColliders.Length; i++)
            {
                // Distance ignores height: a bot at (0,0,0) and an entity at (3,10,4) are 5 apart.
                difX = (gameObject.transform.position.x - hitColliders[i].transform.position.x);
                difZ = (gameObject.transform.position.z - hitColliders[i].transform.position.z);

                //Create a temporary vector with the values of difX and difZ

                Vector3 closestMagVector = new Vector3(difX, 0, difZ);

                closestMag = closestMagVector.magnitude;

                //if the distance is less than the mock range, then overwrite with the current collider
                if (closestMag < mockRange)
                {
                    mockRange = closestMag;

                    closestEntity = hitColliders[i].gameObject;
                }
            }

            // After the loop closestMag holds the smallest distance, not the last collider's.
            closestMag = mockRange;
        }

        gameObject.layer = gameObjectLayerCache;

        // An entity in range starts a fresh DetectState on every call; new goals are picked only
        // once the agent is within 0.5 units of its current destination.
        if (closestEntity != null)
        {
            StartCoroutine(DetectState(closestEntity));
        }
        else if (agent.remainingDistance < 0.5f)
        {
            if (closestMag <= 5f)
            {
                StartCoroutine(Flee(closestEntity));
            }

            float rand = UnityEngine.Random.value;

            // Goal priority is health below 50, then reserve ammo below 30, then an even chance of
            // a music pickup point or a waypoint.
            if (botLifeStats.botCurrentHealth < 50)
            {
                findHealthState();
            }
            else if (shoot.botCurrentTotalAmmo < 30)
            {
                findAmmoState();
            }

            else if (rand > 0.5f)
            {
                findMusicState();
            }
            else
            {
                waypointDestinationPos = waypointList.waypoints[UnityEngine.Random.Range(0, waypointList.waypoints.Length)].position;

                agent.SetDestination(waypointDestinationPos);
            }
        }
    }

    public void StateContainer()
    {
        PassiveState();
    }

    private void Start()
    {
        eyes = gameObject.transform.Find("Eyes");
        botLifeStats = gameObject.GetComponent<BotHealth>();
        shoot = gameObject.GetComponentInChildren<BotShooting>();
        players = GameObject.Find("SpawningSystem").GetComponent<PlayerSpawnManager>().playerList;
        healthList = GameObject.Find("SpawningSystem").GetComponent<HealthPickupSpawnManager>();
        ammoList = GameObject.Find("SpawningSystem").GetComponent<AmmoPickupSpawnManager>();
        waypointList = GameObject.Find("WaypointSystem").GetComponent<WaypointManager>();
        musicList = GameObject.Find("SpawningSystem").GetComponent<MusicPickupSpawnManager>();
        agent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();

        // Update already calls StateContainer every frame, so this delayed call just adds one
        // extra scan.
        Invoke("StateContainer", 0.1f);
    }

    void Update()
    {
        StateContainer();
    }
}
