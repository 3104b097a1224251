/*
 * Spawns and respawns combatants at random spawn points. Spawn puts the human prefab in slot 0 of
 * playerList and a random bot prefab in every other slot, instantiating each one. Respawn
 * re-enables a downed entity's agent, collider, and its shooting or pathfinding component, then
 * moves it to a random spawn point.
 */
using UnityEngine;
using UnityEngine.AI;

public class StageTwoPlayerSpawnManager : MonoBehaviour
{
    public GameObject[] humanList;
    public GameObject[] botList;
    public GameObject[] playerList;
    public float SpawnTime = 5f;
    public Transform[] spawnPoints;
    public Colliders colliderCount;

    void Awake()
    {
        Invoke("Spawn", 0);
        

    }


    void Spawn()
    {

        // The length of playerList sets how many combatants spawn. Each one draws its spawn point
        // independently, so two can share a point.
        for(int i = 0; i < playerList.Length; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);

            if(i == 0)
            {
                playerList[0] = humanList[0];
            }
            else
            {
                playerList[i] = botList[UnityEngine.Random.Range(0, botList.Length)];
            }

            Instantiate(playerList[i], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation );

        }

    }

    public void Respawn(GameObject entity, int currentHealth, int maxHealth)
    {
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);

        entity.GetComponent<NavMeshAgent>().enabled = true;
        entity.GetComponent<CapsuleCollider>().enabled = true;

        if(entity.CompareTag("Player"))
        {
            entity.transform.Find("ShootingPoint").GetComponent<StageTwoPlayerShooting>().enabled = true;
        }

        if (entity.CompareTag("Bot"))
        {
            entity.GetComponent<StageTwoBotPathfinding>().enabled = true;
        }

        entity.transform.position = spawnPoints[spawnPointIndex].transform.position;
        entity.transform.rotation = spawnPoints[spawnPointIndex].transform.rotation;
    }
}
