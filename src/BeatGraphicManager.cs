/*
 * When the first track is active at Awake, spawns a beatGraphic prefab every testBPM seconds; the
 * spawned copies get no parent or position here.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeatGraphicManager : MonoBehaviour
{
    public GameObject beatGraphic;
    public GameObject graphicPos;
    public GameObject userInterface;
    public GameController UIref;
    public float testBPM;

    public MusicManagerV2 audioRef;

    // Use this for initialization
    void Awake()
    {
        testBPM = 0.41958041958f;

        graphicPos = GameObject.Find("BeatMapGraphics");
        // Both the GameController and MusicManager tagged objects must exist before this Awake
        // runs, or the lookups fail.
        GameObject UIGameController = GameObject.FindGameObjectWithTag("GameController");
        UIref = UIGameController.GetComponent<GameController>();

        audioRef = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();

        graphicGeneration();
    }

    void beatSpawn()
    {
        Instantiate(beatGraphic);
    }

    void graphicGeneration()
    {
        if (audioRef.musicOne == true)
        {
            InvokeRepeating("beatSpawn", 0f, testBPM);
        }
    }
}
