/*
 * Handles a pickup touching a trigger: music pickups switch tracks through MusicManagerV2, and
 * ammo and health pickups top up the player's stats. A used pickup is hidden by disabling its
 * collider and dropping it 3 units. After a delay, RespawnPickup hands it to
 * MusicPickupSpawnManager, which is used for every pickup kind.
 */
using UnityEngine;

public class Colliders : MonoBehaviour
{
    public PlayerShooting shooting;
    public PlayerController player;
    public BotPathfinding bot;
    public MusicManagerV2 music;
    public MusicPickupSpawnManager respawn;

    private void Awake()
    {
        // Needs the SpawningSystem, Player and MusicManager objects in the scene when this Awake
        // runs.
        respawn = GameObject.Find("SpawningSystem").GetComponent<MusicPickupSpawnManager>();
        shooting = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerShooting>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerController>();
        music = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();
    }

    void RespawnPickup()
    {
        respawn.Respawn(this.gameObject);
    }

    //Used to describe the pickup interaction with the game environment.
    void OnTriggerEnter(Collider entity)
    {
        // Unlike the other branches, this one does not check the touching entity's tag, so any
        // entering collider triggers a track change.
        if (gameObject.CompareTag("MusicPickup"))
        {
            music.musicBool();
            gameObject.GetComponent<CapsuleCollider>().enabled = false;

            // Translate works in the pickup's local axes, so a tilted pickup sinks along its own
            // down direction.
            gameObject.transform.Translate(-Vector3.up * 3);
            Invoke("RespawnPickup", 15f);
        }


        if (gameObject.CompareTag("AmmoPickup") && entity.CompareTag("Player"))
        {
            if (shooting.playerCurrentTotalAmmo < shooting.playerMaxAmmo)
            {
                // Above 90 the reserve is filled to the maximum, otherwise 10 rounds are added: 95
                // becomes playerMaxAmmo, 40 becomes 50.
                if (shooting.playerCurrentTotalAmmo > 90)
                {
                    shooting.playerCurrentTotalAmmo = shooting.playerMaxAmmo;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;


                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 8f);
                }
                else
                {
                    shooting.playerCurrentTotalAmmo += 10;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;

                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 8f);
                }
            }

            else if (shooting.playerCurrentTotalAmmo == shooting.playerMaxAmmo)
            {
                // At full reserve the pickup stays active and visible.
                return;
            }
        }

        if (gameObject.CompareTag("HealthPickup") && entity.CompareTag("Player"))
        {
            if (player.playerCurrentHealth < player.playerMaxHealth)
            {

                // Above 75 health is filled to the maximum, otherwise 25 is added: 80 becomes
                // playerMaxHealth, 60 becomes 85.
                if (player.playerCurrentHealth > 75)
                {
                    player.playerCurrentHealth = player.playerMaxHealth;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;

                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 10f);
                }
                else
                {
                    player.playerCurrentHealth += 25;
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;

                    gameObject.transform.Translate(-Vector3.up * 3);
                    Invoke("RespawnPickup", 10f);
                }
            }
            else if (player.playerCurrentHealth == player.playerMaxHealth)
            {
                // At full health the pickup is left in place.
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
