/*
 * Turns a tagged pickup into an ammo or health refill for the object tagged Player. On entry, and
 * only when the stat is below its maximum, the pickup tops up the stat, disables its collider,
 * sinks 3 units and queues RespawnPickup, which asks the StageOneSpawningSystem PickupRespawn to
 * lift it back. Awake needs the Player-tagged object, with PlayerShooting and
 * StageOnePlayerController on it or its children, to exist already.
 */
using UnityEngine;

public class StageOneColliders : MonoBehaviour
{
    public PlayerShooting shooting;
    public StageOnePlayerController player;

    public PickupRespawn respawn;


    void Awake()
    {
        respawn = GameObject.Find("StageOneSpawningSystem").GetComponent<PickupRespawn>();
        shooting = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerShooting>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<StageOnePlayerController>();
    }

    void RespawnPickup()
    {
        respawn.Respawn(gameObject);
    }


    void OnTriggerEnter(Collider entity)
    {
        if (gameObject.CompareTag("AmmoPickup") && entity.CompareTag("Player"))
        {
            // Reserve ammo above 90 jumps straight to playerMaxAmmo; otherwise it gains 10. With
            // the default maximum of 100, 95 becomes 100 and 40 becomes 50, and the pickup returns
            // after 8 seconds.
            if (shooting.playerCurrentTotalAmmo < shooting.playerMaxAmmo)
            {
                if (shooting.playerCurrentTotalAmmo > 90)
                {
                    shooting.playerCurrentTotalAmmo = shooting.playerMaxAmmo;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3f);
                    Invoke("RespawnPickup", 8f);
                }

                else
                {
                    shooting.playerCurrentTotalAmmo += 10;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3f);
                    Invoke("RespawnPickup", 8f);
                }
            }

            else if (shooting.playerCurrentTotalAmmo == shooting.playerMaxAmmo)
            {
                // A full reserve leaves the pickup active and visible.
                return;
            }
        }

        if (gameObject.CompareTag("HealthPickup") && entity.CompareTag("Player"))
        {
            // Health above 75 is set to full; otherwise it gains 25, so 80 becomes 100 and 50
            // becomes 75, and the pickup returns after 10 seconds.
            if (player.playerCurrentHealth < player.playerMaxHealth)
            {
                if (player.playerCurrentHealth > 75)
                {
                    player.playerCurrentHealth = player.playerMaxHealth;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3f);
                    Invoke("RespawnPickup", 10f);
                }

                else
                {
                    player.playerCurrentHealth += 25;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3f);
                    Invoke("RespawnPickup", 10f);

                }
            }

            else if (player.playerCurrentHealth == player.playerMaxHealth)
            {
                return;
            }
        }
    }

    void OnTriggerStay(Collider entity)
    {
    }

    void OnTriggerExit(Collider entity)
    {
    }
}
