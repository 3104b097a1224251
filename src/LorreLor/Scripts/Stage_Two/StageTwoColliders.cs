/*
 * Runs ammo and health pickups. When the player enters the trigger, the pickup adds to the
 * player's reserve ammo or health. It then hides itself by disabling its capsule collider and
 * dropping 3 units, and after a delay hands itself to PickupRespawn. Awake finds the player's
 * shooting and controller components by the Player tag, so a player must already exist when a
 * pickup wakes.
 */
using UnityEngine;

public class StageTwoColliders : MonoBehaviour
{
    public StageTwoPlayerShooting shooting;
    public StageTwoPlayerController player;
    public PickupRespawn respawn;

    void Awake()
    {
        respawn = GameObject.Find("StageTwoSpawningSystem").GetComponent<PickupRespawn>();
        shooting = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<StageTwoPlayerShooting>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<StageTwoPlayerController>();
    }

    void RespawnPickup()
    {
        respawn.Respawn(gameObject);
    }

    void OnTriggerEnter(Collider entity)
    {
        if (gameObject.CompareTag("AmmoPickup") && entity.CompareTag("Player"))
        {
            // Ammo is taken only below the maximum. Above 90 it fills to playerMaxAmmo, otherwise
            // it adds 10; with the default max of 100, 95 becomes 100 and 60 becomes 70.
            if (shooting.playerCurrentTotalAmmo < shooting.playerMaxAmmo)
            {
                if (shooting.playerCurrentTotalAmmo > 90)
                {
                    shooting.playerCurrentTotalAmmo = shooting.playerMaxAmmo;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 8);

                }
                else
                {
                    shooting.playerCurrentTotalAmmo += 10;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 8);
                }
            }

        }
        if (gameObject.CompareTag("HealthPickup") && entity.CompareTag("Player"))
        {
            // Health follows the same pattern: above 75 it fills to max, otherwise it adds 25, so
            // 50 becomes 75. The pickup comes back after 10 seconds instead of 8.
            if (player.playerCurrentHealth < player.playerMaxHealth)
            {
                if (player.playerCurrentHealth > 75)
                {
                    player.playerCurrentHealth = player.playerMaxHealth;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 10);


                }
                else
                {
                    player.playerCurrentHealth += 25;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 10);
                }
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
