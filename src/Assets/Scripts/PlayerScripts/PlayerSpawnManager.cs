/*
 * Spawns every entry of playerList at random spawn points on the first frame: slot 0 always comes
 * from humanList[0] and later slots from random botList prefabs. Respawn re-enables the
 * NavMeshAgent and collider, then, by tag, the Player's ShootingPoint shooting or the Bot's
 * pathfinding, and teleports the entity to a random spawn point.
 */
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class PlayerSpawnManager : MonoBehaviour
{
    public GameObject[] humanList;
    public GameObject[] botList;
    public GameObject[] playerList;
    public Transform[] spawnPoints;
    public Colliders colliderCount;

    public float SpawnTime = 5f;

    void Awake()
    {
        Invoke("Spawn", 0);
    }

    void Spawn()
    {
        for (int i = 0; i < playerList.Length; i++)
        {
            // Integer Random.Range excludes its upper bound, so indices run from 0 to Length − 1,
            // and two entities can land on the same point.
            var spawnPointIndex = Random.Range(0, spawnPoints.Length);

            if (i == 0)
            {
                playerList[0] = humanList[0];
            }

            else
            {
                playerList[i] = botList[Random.Range(0, botList.Length)];
            }

            Instantiate(playerList[i], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
        }
    }


    public void Respawn(GameObject entity, int currentHealth, int maxHealth)
    {
        var spawnPointIndex = Random.Range(0, spawnPoints.Length);
        entity.GetComponent<NavMeshAgent>().enabled = true;
        entity.GetComponent<CapsuleCollider>().enabled = true;

        if (entity.CompareTag("Player"))
        {
            entity.transform.Find("ShootingPoint").GetComponent<PlayerShooting>().enabled = true;
        }

        if (entity.CompareTag("Bot"))
        {
            entity.GetComponent<BotPathfinding>().enabled = true;
        }

        entity.transform.position = spawnPoints[spawnPointIndex].transform.position;
        entity.transform.rotation = spawnPoints[spawnPointIndex].transform.rotation;
    }
}
