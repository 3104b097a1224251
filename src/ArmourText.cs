using UnityEngine;
using UnityEngine.UI;
public class ArmourText : MonoBehaviour
{
    GameObject playerRef;
    public static int healthStat;
    Text text;
    // Use this for initialization
    void Awake()
    {
        playerRef = GameObject.FindGameObjectWithTag("Player");
        text = GetComponent<Text>();
        // Starts at the player's max health; Update writes this static into the text every frame.
        healthStat = playerRef.GetComponent<PlayerController>().playerMaxHealth;
    }

    // Update is called once per frame
    void Update()
    {

        text.text = "" + healthStat;
    }
}
