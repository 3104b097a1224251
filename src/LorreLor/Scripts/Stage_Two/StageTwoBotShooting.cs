/*
 * Runs a bot's hitscan gun, tracking magazine and reserve ammo and a shot cooldown timer. Each
 * shot is a raycast that damages a bot or player it hits, shown by a line and a light. The
 * pathfinding script decides when to call Shoot and Reload by reading timer, timeBetweenBullets
 * and botCurrentMagAmmo directly. Update advances the timer and hides the effects once the
 * cooldown has passed.
 */
using UnityEngine;

public class StageTwoBotShooting : MonoBehaviour
{
    public int botMaxAmmo = 100;
    public int botMaxMagStat = 10;
    public int botCurrentMagAmmo;
    public int botCurrentTotalAmmo;

    public int shotDamage = 25;
    public float timeBetweenBullets = 1f;
    public float range = 50f;

    public int ammoCount;
    public float reloadGrace;

    /// <summary>
    /// Seconds since the last shot. It is public because the pathfinding script checks it against
    /// timeBetweenBullets before calling Shoot.
    /// </summary>
    public float timer;
    private Ray shootRay;
    private RaycastHit shootHit;
    private int shootableMask;
    private ParticleSystem gunParticles;
    private LineRenderer gunLine;
    private Light gunLight;
    public GameObject ammoRef;
    public static int currentAmmoMagStat;
    public static int currentAmmoTotalStat;
    public bool trueRefBool;

    void Awake()
    {
        trueRefBool = false;
        reloadGrace = Time.time + 3f;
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

        // Moves only what fits and what the reserve holds. With 3 in the magazine and 50 in
        // reserve, 7 move, leaving 10 and 43; with only 4 in reserve, 4 move.
        int reloadAmount = Mathf.Min(botMaxMagStat - botCurrentMagAmmo, botCurrentTotalAmmo);

        botCurrentMagAmmo += reloadAmount;

        botCurrentTotalAmmo -= reloadAmount;

    }

    public void Shoot()
    {

        gunLine.enabled = false;

        timer = 0f;
        gunLight.enabled = true;
        gunLine.enabled = true;

        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;

        shootRay.direction = transform.forward;

        // The round is spent before the raycast, so a miss still costs ammo.
        botCurrentMagAmmo -= 1;

       
        // Only Entity-layer colliders within range are tested. The hit object's tag then picks
        // which health component receives shotDamage.
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            if(shootHit.collider.gameObject.tag == "Bot")
            {
                StageTwoBotHealth entityHealth = shootHit.collider.GetComponent<StageTwoBotHealth>();
                
                if (entityHealth != null)
                {
                    entityHealth.TakeDamage(shotDamage, shootHit.point);
                }

                
            }
            if(shootHit.collider.gameObject.tag == "Player")
            {
                StageTwoPlayerController pHealth = shootHit.collider.GetComponent<StageTwoPlayerController>();

                if (pHealth != null)
                {
                    pHealth.TakeDamage(shotDamage, shootHit.point);
                }
            }
            
            gunLine.SetPosition(1, shootHit.point);
            
           
        }
        
        else
        {
            
            // On a miss the line is drawn to full range along the ray.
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
        timer += Time.deltaTime;

        if(timer >= timeBetweenBullets)
        {
            DisableEffects();
        }

    }

}
