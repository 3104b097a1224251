/*
 * Starts the first setlist track on Awake and pauses it while P is held; setlist and beatsPerMin
 * must each have at least one element.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource currentMusic;
    public AudioSource[] setlist;

    public int[] beatsPerMin;

    public BeatGraphicManager beatGraphicControls;

    void Awake()
    {
        beatsPerMin[0] = 123;

        setlist[0].enabled = true;
        setlist[0].Play();
        currentMusic = setlist[0];
    }

    void Update()
    {
        if (Input.GetKey("p"))
        {
            currentMusic.Pause();
        }
    }

    void FixedUpdate()
    {

    }
}
