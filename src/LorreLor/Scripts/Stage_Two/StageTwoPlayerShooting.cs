/*
 * Runs the player's hitscan gun, tracking magazine and reserve ammo and writing both to the HUD
 * text and static stats each frame. It fires on left click when the cooldown has passed and the
 * magazine is not empty, and reloads one second after R is held. Shots raycast against the Entity
 * layer and damage any StageTwoBotHealth they hit. A line and a light show each shot until the
 * cooldown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageTwoPlayerShooting : MonoBehaviour
{
    public int playerMaxAmmo = 100;
    public int playerCurrentMagAmmo;
    public int playerCurrentTotalAmmo;
    public int playerMaxMagStat = 10;

    public int shotDamage = 25;
    public float timeBetweenBullets = 1f;
    public float range = 50f;

    public int ammoCount;
    public float reloadGrace;

    public GameObject ammoRef;
    public static int currentAmmoMagStat;
    public static int currentAmmoTotalStat;
    public Text ammoText;
    public bool trueRefBool;

    private float timer;
    private Ray shootRay;
    private RaycastHit shootHit;
    private int shootableMask;
    private ParticleSystem gunParticles;
    private LineRenderer gunLine;
    private Light gunLight;

    void Awake()
    {
        trueRefBool = false;
        // R reloads are refused until 3 seconds after this component wakes.
        reloadGrace = Time.time + 3f;
        playerCurrentMagAmmo = playerMaxMagStat;
        playerCurrentTotalAmmo = 50;

        ammoRef = GameObject.FindGameObjectWithTag("AmmoCount");
        ammoText = ammoRef.GetComponentInChildren<Text>();

        shootableMask = LayerMask.GetMask("Entity");
        
        gunParticles = GetComponent<ParticleSystem>();
        gunLine = GetComponent<LineRenderer>();
        gunLight = GetComponent<Light>();
        
        gunParticles.playOnAwake = false;
    }

    void Reload()
    {

        // Moves the smaller of the magazine gap and the reserve. With 2 in the magazine and 5 in
        // reserve, 5 move, leaving 7 and 0.
        int reloadAmount = Mathf.Min(playerMaxMagStat - playerCurrentMagAmmo, playerCurrentTotalAmmo);

        playerCurrentMagAmmo += reloadAmount;

        playerCurrentTotalAmmo -= reloadAmount;

    }

    void Shoot()
    {

        gunLine.enabled = false;

        timer = 0f;
        gunLight.enabled = true;
        gunLine.enabled = true;

        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;

        shootRay.direction = transform.forward;

        playerCurrentMagAmmo -= 1;

       
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            StageTwoBotHealth entityHealth = shootHit.collider.GetComponent<StageTwoBotHealth>();
            
            if (entityHealth != null)
            {
                Debug.Log("Bot Hit");
                entityHealth.TakeDamage(shotDamage, shootHit.point);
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
        // While trueRefBool is set, damage becomes 50, twice the default.
        if(trueRefBool == true)
        {
            shotDamage = 50;
        }

        currentAmmoMagStat = playerCurrentMagAmmo;

        currentAmmoTotalStat = playerCurrentTotalAmmo;

        ammoText.text = string.Empty + playerCurrentMagAmmo + "/" + playerCurrentTotalAmmo;
        timer += Time.deltaTime;
        

        if (Input.GetKeyDown(KeyCode.Mouse0) && timer >= timeBetweenBullets && playerCurrentMagAmmo > 0)
        {
            Shoot();
        }

        // GetKey stays true every frame R is held, so each such frame schedules another Reload.
        // Extra calls move nothing once the magazine is full.
        if(Input.GetKey(KeyCode.R) && (playerCurrentMagAmmo < playerMaxMagStat) && Time.time > reloadGrace)
        {
            Invoke("Reload", 1);
        }
        

        // Effects stay visible after a shot until the cooldown runs out, which is 1 second by
        // default.
        if (timer >= timeBetweenBullets )
        {
            DisableEffects();
        }

    }

}
