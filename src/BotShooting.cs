/*
 * Fires a bot's hitscan gun and manages its magazine and reserve ammo. Shoot casts a ray along the
 * transform's forward axis against the Entity layer, damages a Bot or Player it hits, and draws
 * the shot line. Update hides the line and light once timer reaches timeBetweenBullets. Callers
 * must check timer and ammo before calling Shoot, which checks neither.
 */
using UnityEngine;

public class BotShooting : MonoBehaviour
{
    public MusicOneBeatScript trueRef;
    public GameObject ammoRef;


    public static int currentAmmoMagStat;
    public static int currentAmmoTotalStat;

    public bool trueRefBool;
    public int botCurrentMagAmmo;
    public int botCurrentTotalAmmo;

    public int botMaxAmmo = 100;
    public int ammoCount;
    public int botMaxMagStat = 10;

    public int shotDamage = 25;
    public float timeBetweenBullets = 1f;
    public float range = 50f;
    public float reloadGrace;

    public float timer;
    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    ParticleSystem gunParticles;
    LineRenderer gunLine;
    Light gunLight;

    void Awake()
    {
        trueRef = GameObject.Find("GameController").GetComponent<MusicOneBeatScript>();
        trueRefBool = false;
        //so reload isn't initiated at start
        reloadGrace = Time.time + 3f;

        // The bot starts with a full magazine of 10 and 50 rounds in reserve.
        botCurrentMagAmmo = botMaxMagStat;
        botCurrentTotalAmmo = 50;
        ammoRef = GameObject.FindGameObjectWithTag("AmmoCount");

        shootableMask = LayerMask.GetMask("Entity");
        gunParticles = GetComponent<ParticleSystem>();
        gunLine = GetComponent<LineRenderer>();
        gunLight = GetComponent<Light>();
        gunParticles.playOnAwake = false;
    }

    public void Reload()
    {
        // Moves only what fits and what the reserve holds: magazine 3, reserve 5 gives min(7, 5) =
        // 5, leaving 8 and 0.
        int neededAmmo = Mathf.Min(botMaxMagStat - botCurrentMagAmmo, botCurrentTotalAmmo);

        botCurrentMagAmmo += neededAmmo;
        botCurrentTotalAmmo -= neededAmmo;
    }

    public void Shoot()
    {
        gunLine.enabled = false;

        // Resetting the timer restarts both the cooldown and the effect display window.
        timer = 0f;

        gunLight.enabled = true;

        gunLine.enabled = true;

        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        botCurrentMagAmmo--;

        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            // Damage goes through BotHealth or PlayerController depending on the hit object's tag;
            // any other Entity object only ends the line.
            if (shootHit.collider.gameObject.tag == "Bot")
            {
                BotHealth botScript = shootHit.collider.GetComponent<BotHealth>();

                if (botScript != null)
                {
                    botScript.TakeDamage(shotDamage, shootHit.point);
                }
            }

            if (shootHit.collider.gameObject.tag == "Player")
            {
                PlayerController playerScript = shootHit.collider.GetComponent<PlayerController>();

                if (playerScript != null)
                {
                    playerScript.TakeDamage(shotDamage, shootHit.point);
                }
            }

            gunLine.SetPosition(1, shootHit.point);
        }
        else
        {
            // A miss draws the line to full range along the shot direction.
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
    }

    public void DisableEffects()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Effects stay visible until the next shot becomes allowed.
        if (timer >= timeBetweenBullets)
        {
            DisableEffects();
        }
    }
}
