/*
 * Tracks a bot's health, and TakeDamage subtracts damage unless the bot is flagged dead. Update
 * copies health into healthStat. A physics step that sees healthStat at or below zero disables the
 * agent and collider and calls Death, which has the StageTwoSpawningSystem manager respawn the bot
 * at once; the step then refills health, zeroes armour and clears isDead.
 */
using UnityEngine;
using UnityEngine.AI;

public class StageTwoBotHealth : MonoBehaviour
{
    public int botMaxHealth = 100;
    public int botMaxArmour = 100;

    public int botCurrentHealth;
    public int botCurrentArmour;

    private int healthStat;
    private int armourStat;

    private GameObject respawnRef;
    private StageTwoPlayerSpawnManager respawn;
    private CapsuleCollider capsuleCollider;
    public bool isDead;

    private GameObject player;

    void Awake()
    {
        // Awake needs a scene object named StageTwoSpawningSystem that holds a
        // StageTwoPlayerSpawnManager.
        respawn = GameObject.Find("StageTwoSpawningSystem").GetComponent<StageTwoPlayerSpawnManager>();
        player = GameObject.FindGameObjectWithTag("Player");
        capsuleCollider = GetComponent<CapsuleCollider>();

        botCurrentHealth = botMaxHealth;
        botCurrentArmour = 0;
    }

    public void TakeDamage(int amount, Vector3 hitPoint)
    {
        if (isDead)
            return;

        botCurrentHealth -= amount;
    }

    void Death()
    {
        isDead = true;
        respawn.Respawn(gameObject, botCurrentHealth, botMaxHealth);
    }

    void Update()
    {
        healthStat = botCurrentHealth;
    }

    void FixedUpdate()
    {
        if (healthStat <= 0)
        {

            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<CapsuleCollider>().enabled = false;
            Death();
            botCurrentHealth = botMaxHealth;
            botCurrentArmour = 0;
            isDead = false;
        }
    }
}
