/*
 * Brings a hidden pickup back by re-enabling its capsule collider and lifting it 3 units.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class PickupRespawn : MonoBehaviour
{
    public void Respawn(GameObject pickup)
    {
        pickup.GetComponent<CapsuleCollider>().enabled = true;
        pickup.transform.Translate(Vector3.up * 3f);
    }
}
