/*
 * Places one copy of the musicPickup prefab at every spawn point's position and rotation just
 * after startup. Respawn re-enables a hidden pickup's capsule collider and raises it 3 units back
 * into place.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class MusicPickupSpawnManager : MonoBehaviour
{
    public GameObject musicPickup;
    public Transform[] spawnPoints;

    public float SpawnTime = 1f;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Spawn", 0);
    }

    void Spawn()
    {
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Instantiate(musicPickup, spawnPoints[i].position, spawnPoints[i].rotation);
        }
    }

    public void Respawn(GameObject pickup)
    {
        pickup.GetComponent<CapsuleCollider>().enabled = true;
        pickup.transform.Translate(Vector3.up * 3f);
    }
}
