/*
 * Places one health pickup at every spawn point once the scene starts; Respawn restores a used
 * pickup by re-enabling its collider and moving it 3 units up.
 */
using UnityEngine;

public class HealthPickupSpawnManager : MonoBehaviour
{
    public GameObject healthPickup;
    public Transform[] spawnPoints;
    public float SpawnTime = 1f;
    
    void Start()
    {
        Invoke("Spawn",0f);
    }

    void Spawn()
    {
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Instantiate(healthPickup, spawnPoints[i].position, spawnPoints[i].rotation);
        }
    }

    public void Respawn(GameObject pickup)
    {
        pickup.GetComponent<CapsuleCollider>().enabled = true;
        pickup.transform.Translate(Vector3.up * 3);
    }
}
