/*
 * Controls the human player. Each frame it copies health into the static healthStat and the HUD
 * text, and handles movement and aiming. Right-click aiming narrows the main camera's field of
 * view and halves speed; Left Shift sprints, WASD moves, and mouse X turns. FixedUpdate checks
 * healthStat and, once it reaches zero, disables the agent, collider and shooting and schedules
 * Death. Death asks the spawn manager to re-enable those parts and place the player at a random
 * spawn point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class StageTwoPlayerController : MonoBehaviour
{
    private Vector3 movement;
    private Vector3 rotation;
    public GameObject hpRef;
    public GameObject armourRef;
    public GameObject respawnRef;
    
    public int playerMaxHealth = 100;
    public int playerCurrentHealth;
    public int playerMaxArmour = 100;
    public int playerCurrentArmour;
    public float currentSpeed;

    public float speed = 10f;
    public float horizontalSpeed = 3.0f;
    public float sinkSpeed = 0.01f;
    public StageTwoPlayerShooting shooting;
    public StageTwoPlayerSpawnManager respawn;
    public Text healthText;
    public Text armourText;

    /// <summary>
    /// healthStat is refreshed in Update and read by FixedUpdate for the death check.
    /// </summary>
    public static int healthStat;
    public static int armourStat;
    public static float aimMultiplier = 180f;

    public bool musicOneHit;
    public bool isDead;

    void Awake()
    {

        currentSpeed = 10;

        playerCurrentHealth = playerMaxHealth;

        shooting = gameObject.transform.Find("ShootingPoint").GetComponent<StageTwoPlayerShooting>();
        respawnRef = GameObject.Find("StageTwoSpawningSystem");
        respawn = respawnRef.GetComponent<StageTwoPlayerSpawnManager>();
        hpRef = GameObject.FindGameObjectWithTag("Health");
        armourRef = GameObject.FindGameObjectWithTag("Armour");
        healthText = hpRef.GetComponentInChildren<Text>();

    }

    void Death()
    {

        respawn.Respawn(gameObject, playerCurrentHealth, playerMaxHealth);

    }

    /// <summary>
    /// Damage is ignored while isDead is set. Otherwise it is subtracted with no lower bound, so
    /// health can drop below zero.
    /// </summary>
    public void TakeDamage(int amount, Vector3 hitPoint)
    {

        if (isDead)
        {
            return;
        }

        playerCurrentHealth -= amount;

    }


    void Update()
    {
        healthStat = playerCurrentHealth;
        healthText.text = string.Empty + healthStat;

        if (Input.GetMouseButton(1))
        {
            
            // Field of view moves toward 40 while aiming and toward 60 otherwise, at aimMultiplier
            // degrees per second. It can overshoot by up to one frame's step.
            if(Camera.main.fieldOfView > 40)
            {
                Camera.main.fieldOfView -= Time.deltaTime * aimMultiplier;
            }

            currentSpeed = (speed / 2);
        }
        else
        {
            
            if(Camera.main.fieldOfView < 60)
            {
                Camera.main.fieldOfView += Time.deltaTime * aimMultiplier;
            }

            currentSpeed = speed;
        }

        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }

        if(Input.GetKey("u"))
        {
            GameObject[] beats = GameObject.FindGameObjectsWithTag("MusicOneBeat");

            foreach(GameObject beat in beats)
            {
                if(beat.transform.name == "Beat(Clone)")
                {
                    Destroy(beat);
                }
            }
        }

        if(Input.GetKey("o"))
        {
            playerCurrentHealth -= 100;
        }
        
        // Sprint doubles speed only when not aiming, so it never overrides the halved aiming
        // speed.
        if(Input.GetKey(KeyCode.LeftShift) && !Input.GetMouseButton(1))
        {
            currentSpeed = speed * 2;

        }

        if(Input.GetKey("w"))
        {
            transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
        }
        if(Input.GetKey("s"))
        {
            transform.Translate(Vector3.back * Time.deltaTime * currentSpeed);
        }
        if(Input.GetKey("a"))
        {
            transform.Translate(Vector3.left * Time.deltaTime * currentSpeed);
        }
        if(Input.GetKey("d"))
        {
            transform.Translate(Vector3.right * Time.deltaTime * currentSpeed);
        }

        // GetAxisRaw gives this frame's mouse movement, which horizontalSpeed scales into degrees
        // of yaw.
        float h = horizontalSpeed * Input.GetAxisRaw("Mouse X");

        transform.Rotate(0, h, 0);
    }

    void FixedUpdate()
    {
        if (healthStat <= 0)
        {
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<CapsuleCollider>().enabled = false;
            shooting.enabled = false;
            Invoke("Death", 2);
            // Health is restored at once. After the next Update copies it into healthStat, the
            // death branch stops firing.
            playerCurrentHealth = playerMaxHealth;

        }
    }

}
