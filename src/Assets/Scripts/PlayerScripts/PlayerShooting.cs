/*
 * Fires the player's hitscan gun. A left click, when the timer has reached timeBetweenBullets and
 * the magazine is not empty, casts a ray along this object's forward axis on the Entity layer,
 * damages any BotHealth it hits, and shows a line and a light that switch off once the timer runs
 * out again. Damage is 50 while trueRefBool, written by the beat markers, is true and 25
 * otherwise. Holding R queues Reload one second out, and the ammo counts are copied into static
 * fields and the ammo text every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerShooting : MonoBehaviour
{
    public static int currentAmmoMagStat;
    public static int currentAmmoTotalStat;

    public int playerCurrentMagAmmo;
    public int playerCurrentTotalAmmo;
    public int ammoCount;

    public float reloadGrace;

    public MusicOneBeatScript trueRef;
    public GameObject ammoRef;
    public Text ammoText;
    public bool trueRefBool;

    private float timer;
    private Ray shootRay;
    private RaycastHit shootHit;
    private int shootableMask;

	private ParticleSystem gunParticles;
	private LineRenderer gunLine;
	private Light gunLight;

    public int playerMaxAmmo = 100;
    public int playerMaxMagStat = 10;
    public int shotDamage = 25;
    public float timeBetweenBullets = 1f;
    public float range = 50f;

    void Awake()
    {
        // Awake expects objects named GameController and tagged AmmoCount, plus its own
        // ParticleSystem, LineRenderer and Light.
        trueRef = GameObject.Find("GameController").GetComponent<MusicOneBeatScript>();
        trueRefBool = false;
        // Reload stays blocked for the first three seconds after this component wakes.
        reloadGrace = Time.time + 3f;

        // ammo reference
        playerCurrentMagAmmo = playerMaxMagStat;
        playerCurrentTotalAmmo = 50;
        ammoRef = GameObject.FindGameObjectWithTag("AmmoCount");
        ammoText = ammoRef.GetComponentInChildren<Text>();

        // shooting reference
        shootableMask = LayerMask.GetMask("Entity");
		gunParticles = GetComponent<ParticleSystem>();
		gunLine = GetComponent<LineRenderer>();
		gunLight = GetComponent<Light>();
		gunParticles.playOnAwake = false;
    }

    void Reload()
    {
        // Tops up the magazine with whatever the reserve can cover; for example, a magazine
        // holding 4 of 10 with 3 in reserve takes 3, leaving 7 and 0.
        var ammoCount = Mathf.Min(playerMaxMagStat - playerCurrentMagAmmo, playerCurrentTotalAmmo);

        // Add ammo back
        playerCurrentMagAmmo += ammoCount;

        // Remove ammo from total count.
        playerCurrentTotalAmmo -= ammoCount;
    }

    void Shoot()
    {
        gunLine.enabled = false;
        // Resetting the timer starts both the fire cooldown and the countdown to DisableEffects.
        timer = 0f;
        gunLight.enabled = true;
        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        playerCurrentMagAmmo--;
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
       {
            BotHealth botHealth = shootHit.collider.GetComponent<BotHealth>();
            if (botHealth != null)
            {
                Debug.Log("Bot Hit");
                botHealth.TakeDamage(shotDamage, shootHit.point);
            }
            gunLine.SetPosition(1, shootHit.point);
        }

        else
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);

        }
    }

    public void DisableEffects()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    void Update()
    {
        if (trueRefBool == true)
            shotDamage = 50;
        else
            shotDamage = 25;

        currentAmmoMagStat = playerCurrentMagAmmo;
        currentAmmoTotalStat = playerCurrentTotalAmmo;
        ammoText.text = string.Empty + playerCurrentMagAmmo + "/" + playerCurrentTotalAmmo;

        timer += Time.deltaTime;

        if ( Input.GetKeyDown(KeyCode.Mouse0) && timer >= timeBetweenBullets && playerCurrentMagAmmo > 0)
        {
            Shoot();
        }


        // Every frame that R is held queues its own Reload call one second out, and each call adds
        // only what still fits in the magazine.
        if (Input.GetKey("r") && playerCurrentMagAmmo < playerMaxMagStat && Time.time > reloadGrace)
        {
            Invoke("Reload", 1f);
        }

        if (timer >= timeBetweenBullets)
        {
            DisableEffects();
        }
    }
}
