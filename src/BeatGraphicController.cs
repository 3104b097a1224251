/*
 * Spawns beat marker graphics into the BeatGraphicContainer UI object in time with whichever of
 * three tracks MusicManagerV2 has switched on, and clears them when that track goes off. Awake
 * reads the music flags once and schedules the spawns. FixedUpdate then deletes markers by tag for
 * inactive tracks and starts the track-three loop when needed. Each spawn overwrites beatImage and
 * beatPosition, so they refer only to the newest marker.
 */
using UnityEngine;
using UnityEngine.UI;
public class BeatGraphicController : MonoBehaviour
{
    public bool gameState;
    public GameObject[] currentVisibleBeats;
    public GameObject graphic;
    public GameObject graphicTwo;
    public GameObject graphicThree;
    public GameObject beatImage;
    public MusicManagerV2 audioRef;
    public bool musicOneTrue;
    public bool musicTwoTrue;
    public bool musicThreeTrue;
    public float audioOneBPM;
    public float audioThreeBPM;

    public float beatVel;
    public RectTransform beatPosition;

    void beatSpawnOne()
    {
        beatVel = 3;

        beatImage = Instantiate(graphic);
        beatPosition = beatImage.GetComponent<RectTransform>();
        // Passing false keeps the prefab's own anchors and local layout instead of preserving its
        // world position under the new parent.
        beatImage.transform.SetParent(GameObject.Find("BeatGraphicContainer").transform, false);
    }

    void beatSpawnTwo()
    {
        beatImage = Instantiate(graphicTwo);
        beatPosition = beatImage.GetComponent<RectTransform>();
        beatImage.transform.SetParent(GameObject.Find("BeatGraphicContainer").transform, false);
    }

    void beatSpawnThree()
    {
        beatVel = 3;

        beatImage = Instantiate(graphicThree);
        beatPosition = beatImage.GetComponent<RectTransform>();
        beatImage.transform.SetParent(GameObject.Find("BeatGraphicContainer").transform, false);
    }

    void graphicDraw()
    {
        if (audioRef.musicOne)
        {
            // The repeat rate is the number of seconds between spawns, so these intervals set the
            // marker rhythm; track two gets a single marker instead.
            InvokeRepeating("beatSpawnOne", 0f, audioOneBPM);
        }

        if (audioRef.musicTwo)
        {
            Invoke("beatSpawnTwo", 0f);
        }

        if (audioRef.musicThree)
        {
            InvokeRepeating("beatSpawnThree", 0f, audioThreeBPM);
        }
    }

    void Awake()
    {
        // Copies the bool once; later changes on GameController are not seen here.
        gameState = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().gameState;

        audioOneBPM = 0.41958041958f;
        audioThreeBPM = .3529411765f;

        audioRef = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();

        // Prefabs load before graphicDraw so the spawns it schedules have something to
        // instantiate.
        graphic = Resources.Load("UI/Beat", typeof(GameObject)) as GameObject;
        graphicThree = Resources.Load("UI/SongThreeBeat", typeof(GameObject)) as GameObject;
        graphicDraw();
    }

    void FixedUpdate()
    {
        if (!audioRef.musicOne)
        {
            GameObject[] currentBeat = GameObject.FindGameObjectsWithTag("MusicOneBeat");
            for(int i = 0; i < currentBeat.Length;i++)
            {
                Destroy(currentBeat[i]);
            }

            musicOneTrue = false;
        }

        if (!audioRef.musicTwo)
        {
            GameObject currentBeat = GameObject.FindGameObjectWithTag("MusicTwoBeat");
            Destroy(currentBeat);

            musicTwoTrue = false;
        }

        if(!audioRef.musicThree)
        {
            GameObject[] currentBeat = GameObject.FindGameObjectsWithTag("MusicThreeBeat");
            for (int i = 0; i < currentBeat.Length; i++)
            {
                Destroy(currentBeat[i]);
            }

            musicThreeTrue = false;
        }
        else if (!IsInvoking("beatSpawnThree"))
        {
            // Starts the track-three loop only if none is pending; nothing here cancels a running
            // loop once a track ends.
            InvokeRepeating("beatSpawnThree", 0f, audioThreeBPM);
        }
    }
}
