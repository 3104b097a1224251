/*
 * Switches among three child music tracks by crossfading their volumes. Only one of musicOne,
 * musicTwo and musicThree is set after Awake, and musicBool moves that flag to one of the other
 * two tracks at random. Music runs each frame and raises the chosen track's volume while lowering
 * the others. Other scripts read the flags to drive the beat graphics.
 */
using UnityEngine;

public class MusicManagerV2 : MonoBehaviour
{
    public bool musicOne;

    public bool musicTwo;

    public bool musicThree;

    public AudioSource audioOne;
    public AudioSource audioTwo;
    public AudioSource audioThree;

    public int bpmOne;
    public int bpmTwo;
    public int bpmThree;

    void Awake()
    {
        musicOne = true;
        musicTwo = false;
        musicThree = false;

        // The child objects must carry these exact names, or Find returns null and GetComponent
        // throws.
        audioOne = transform.Find("PressStart").GetComponent<AudioSource>();
        audioTwo = transform.Find("Kevin_MacLeod_Bach").GetComponent<AudioSource>();
        audioThree = transform.Find("Reel_To_Reel-Punk_Rock_Opera").GetComponent<AudioSource>();
        //3 songs

        audioOne.volume = 1;
        audioTwo.volume = 0;
        audioThree.volume = 0;

        bpmOne = 123;
        bpmThree = 170;
    }

    // Update is called once per frame
    void Update()
    {
        Music();
    }

    /// <summary>
    /// A random value of 1 picks the first other track and any other value picks the second; the
    /// current flag is cleared last.
    /// </summary>
    public void musicOneChange(int random)
    {
        if (random == 1)
        {
            musicTwo = true;
            Debug.Log("Music Two = true");
        }
        else
        {
            musicThree = true;
        }

        musicOne = false;
    }

    public void musicTwoChange(int random)
    {
        if (random == 1)
        {
            musicOne = true;
            Debug.Log("Music One = true");
        }
        else
        {
            musicThree = true;
        }

        musicTwo = false;
    }

    public void musicThreeChange(int random)
    {
        if (random == 1)
        {
            musicOne = true;
            Debug.Log("Music One = true");
        }
        else
        {
            musicTwo = true;
        }

        musicThree = false;
    }

    public void musicBool()
    {
        Debug.Log("Hit");
        // The integer overload excludes 3, so rand is 1 or 2 with even chance.
        int rand = Random.Range(1, 3);
        //conditional type logic that simple calls one method, below are the different predicates
       

        if (musicOne)
        {
            Debug.Log("Rand = " + rand);
            musicOneChange(rand);
            Debug.Log("Music One Hit");
        }
        else if (musicTwo)
        {
            Debug.Log("Rand = " + rand);
            musicTwoChange(rand);
            Debug.Log("Music Two Hit");
        }
        else if (musicThree)
        {
            Debug.Log("Rand = " + rand);
            musicThreeChange(rand);
            Debug.Log("Music Three Hit");
        }

    }

    void Music()
    {
        // Volume shifts by 1 per second, so the chosen track rises from 0 to full in about a
        // second while the others fall at the same rate.
        if (audioOne.volume < 1.0f && musicOne)
        {
            audioTwo.volume -= 1.0f * Time.deltaTime;
            audioOne.volume += 1.0f * Time.deltaTime;
            audioThree.volume -= 1.0f * Time.deltaTime;
        }

        if (audioTwo.volume < 1.0f && musicTwo)
        {
            audioOne.volume -= 1.0f * Time.deltaTime;
            audioTwo.volume += 1.0f * Time.deltaTime;
            audioThree.volume -= 1.0f * Time.deltaTime;
        }

        if (audioThree.volume < 1.0f && musicThree)
        {
            audioOne.volume -= 1.0f * Time.deltaTime;
            audioTwo.volume -= 1.0f * Time.deltaTime;
            audioThree.volume += 1.0f * Time.deltaTime;
        }
    }
}
