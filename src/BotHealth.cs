using UnityEngine;
using UnityEngine.UI;

public class BotHealth : MonoBehaviour
{

	public int botMaxHealth = 100;
	public int botMaxArmour = 100;
    //How Health is Presented in the UI
	public int botCurrentHealth;

	public int botCurrentArmour;

	int healthStat;
	int armourStat;

    GameObject respawnRef;

	PlayerSpawnManager respawn;
	CapsuleCollider capsuleCollider;

	GameObject player;

	public bool isDead;

    //Used to set the Health and Armour of the Bot at initialization
	void Awake()
	{
        player = GameObject.FindGameObjectWithTag("Player");
        respawn = GameObject.Find("SpawningSystem").GetComponent<PlayerSpawnManager>();
        capsuleCollider = GetComponent<CapsuleCollider>();


        botCurrentHealth = botMaxHealth;
		botCurrentArmour = 0;
    }

    //Function that passes the damage amount to reduce the health stat of the Bot and registers the hit, via the hitPoint
    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        if (isDead)
            return;
		botCurrentHealth -= amount;
	}
	
    //This funtion should call the Respawn function via the PlayerSpawnManager to display the respawn prefab that was Instantiated when the Bot was spawned.
    void Death ()
    {
        // Set before Respawn is called; FixedUpdate clears it again in the same step.
        isDead = true;

        respawn.Respawn(this.gameObject,botCurrentHealth,botMaxHealth);
    }

	// Update is called once per frame
	void Update ()
	{
		// FixedUpdate checks this copy, so a death is only seen after Update has copied the new
		// health.
		healthStat = botCurrentHealth;
	}

	void FixedUpdate ()
	{
        // Turns off the agent and collider, then respawns the bot at full health with no armour.
        if (healthStat <= 0)
		{
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			GetComponent<CapsuleCollider>().enabled = false;

			Death();
			botCurrentHealth = botMaxHealth;
			botCurrentArmour = 0;

			isDead = false;
        }
	}
}
