/*
 * Slides a UI beat marker leftward and, while its x sits in a narrow window, sets trueRefBool on
 * the scene's ShootingPoint PlayerShooting so that shots count as on the beat. Once the marker
 * leaves the 400 to 1000 range it fades, and below x 340 it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicOneBeatScript : MonoBehaviour
{
    public int beatVel = 5;
    public GameObject shootingPoint;
    public PlayerShooting shoots;
    public bool beatHitPoss;
    public Image beatAlpha;

    public float BPM;

    public RectTransform beatPos;
    public Vector3 startPosition;

    void beatMovementLoop()
    {
        // Moves left at 50 × beatVel units per second; with the default beatVel of 5 that is 250
        // units a second.
        beatPos.transform.Translate(-50 * Time.deltaTime * beatVel, 0, 0);
    }

    void removeBeat()
    {
        beatAlpha.CrossFadeAlpha(0f, 0.15f, false);
    }

    void Awake()
    {
        shootingPoint = GameObject.Find("ShootingPoint");
        shoots = shootingPoint.GetComponent<PlayerShooting>();
        beatHitPoss = shoots.trueRefBool;
        beatAlpha = gameObject.GetComponent<Image>();
        beatPos = GetComponent<RectTransform>();
        BPM = 0.41958043f;
    }


    void Update()
    {
        beatHitPoss = false;
    }


    void FixedUpdate()
    {
        startPosition = beatPos.transform.localPosition;
        if (beatPos.transform.localPosition.x > 400 && beatPos.transform.localPosition.x < 1000)
        {
            Invoke("beatMovementLoop", BPM);
        }

        else if (gameObject.GetComponent<Image>().color.a > 0f)
        {
            removeBeat();
        }

        // The hit window is x strictly between 395 and 405, and each physics step outside it
        // clears the shared flag.
        if (beatPos.transform.localPosition.x < 405 && beatPos.transform.localPosition.x > 395)
        {
            beatHitPoss = true;
            shoots.trueRefBool = beatHitPoss;
        }
        else
        {
            beatHitPoss = false;
            shoots.trueRefBool = beatHitPoss;
        }


        if (beatPos.transform.localPosition.x < 340)
        {
            Destroy(gameObject);
        }
    }
}
