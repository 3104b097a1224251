/*
 * Drives the human player each frame: it copies health into the static healthStat and the health
 * text, sets speed from music, aim and sprint, zooms the main camera while the right mouse button
 * is held, and moves and turns the player from WASD and mouse X. Awake needs a child named
 * ShootingPoint, an object named SpawningSystem and objects tagged MusicManager, Health and
 * Armour. When a physics step reads healthStat at or below zero, it disables the agent, collider
 * and shooting, refills health and queues Death, which passes the player to
 * PlayerSpawnManager.Respawn two seconds later.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	public int playerCurrentHealth;
	public int playerCurrentArmour;

	private Vector3 movement;
	private Vector3 rotation;
	public GameObject hpRef;
	public GameObject armourRef;
	public GameObject respawnRef;
	public static float aimMultiplier = 180;

	public PlayerShooting shooting;
	public PlayerSpawnManager respawn;
	public MusicManagerV2 musicRef;
	public Text healthText;
	public Text armourText;

	public float currentSpeed;
	public bool musicOneHit;
	public bool isDead;

	public int playerMaxHealth = 100;
	public int playerMaxArmour = 100;

	public float speed = 10f;
	public float horizontalSpeed = 3f;
	public float sinkSpeed = 0.01f;

	public static int healthStat;
	public static int armourStat;

	void Awake()
	{
		currentSpeed = 10f;

		playerCurrentHealth = playerMaxHealth;

		shooting = gameObject.transform.Find("ShootingPoint").GetComponent<PlayerShooting>();

		musicRef = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();
		respawnRef = GameObject.Find("SpawningSystem");
		respawn = respawnRef.GetComponent<PlayerSpawnManager>();

		hpRef = GameObject.FindGameObjectWithTag("Health");
		armourRef = GameObject.FindGameObjectWithTag("Armour");
		healthText = hpRef.GetComponentInChildren<Text>();
	}

	private void Death()
	{
		respawn.Respawn(gameObject, playerCurrentHealth, playerMaxHealth);
	}

	public void TakeDamage(int amount, Vector3 hitPoint)
	{

      if (isDead)
            return;

		playerCurrentHealth -= amount;
	}

	void Update()
	{
		healthStat = playerCurrentHealth;
		healthText.text = string.Empty + healthStat;
		
		if (musicRef.musicTwo)
		{
			currentSpeed = speed * 1.5f;
		}
		else
		{
			currentSpeed = speed;
		}

		if (Input.GetMouseButton(1))
		{
			// Field of view falls at aimMultiplier degrees per second, 180 by default, until it
			// reaches 40 or less; releasing the button widens it back toward 60.
			if (Camera.main.fieldOfView > 40)
			{
				Camera.main.fieldOfView -= Time.deltaTime * aimMultiplier;
			}
			currentSpeed = currentSpeed / 2;
		}

		else{
			if (Camera.main.fieldOfView < 60)
			{
			Camera.main.fieldOfView += Time.deltaTime * aimMultiplier ;
			}
			currentSpeed = speed;
		}
	
	if (Input.GetKey("escape"))
	{
		Application.Quit();
	}

	if (Input.GetKey("u"))
	{
		GameObject[] beats = GameObject.FindGameObjectsWithTag("MusicOneBeat");
		foreach (GameObject beat in beats)
		{
			if (beat.transform.name == "Beat(Clone)")
			{
				Destroy(beat);
			}
		}
	}

	if (Input.GetKey("o"))
	{
		playerCurrentHealth -= 100;
	}

	// Sprint doubles base speed, from 10 to 20 by default, and is ignored while aiming.
	if (Input.GetKey(KeyCode.LeftShift) && !Input.GetMouseButton(1))
	{
		currentSpeed = speed * 2f;
	}

	if (Input.GetKey("w")) {
		transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
	}

	if (Input.GetKey("s")) {
		transform.Translate(Vector3.back * Time.deltaTime * currentSpeed);
	}

	if (Input.GetKey("a")) {
		transform.Translate(Vector3.left * Time.deltaTime * currentSpeed);
	}

	if (Input.GetKey("d")) {
		transform.Translate(Vector3.right * Time.deltaTime * currentSpeed);
	}

	// Mouse X is a raw per-frame delta, so turning is scaled by horizontalSpeed but not by
	// Time.deltaTime.
	float rotation = horizontalSpeed * Input.GetAxisRaw ("Mouse X");
	transform.Rotate (0, rotation, 0);
	}

	void FixedUpdate()
	{
		// healthStat is static, so every PlayerController instance reads the same value.
		if (healthStat <= 0)
		{
			GetComponent<NavMeshAgent>().enabled = false;
			GetComponent<CapsuleCollider>().enabled = false;
			shooting.enabled = false;
			Invoke("Death", 2f);
			playerCurrentHealth = playerMaxHealth;
		}
	}
}
