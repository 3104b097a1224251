/*
 * Each frame shows the static healthStat on the attached Text; Awake seeds it with the Player's
 * max health, and any code can overwrite it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthText : MonoBehaviour
{
    GameObject playerRef;
    public static int healthStat;
    Text text;
    
    void Awake()
    {
        playerRef = GameObject.FindGameObjectWithTag("Player");
        text = GetComponent<Text>();
        healthStat = playerRef.GetComponent<PlayerController>().playerMaxHealth;
    }
    
    void Update()
    {
        text.text = "" + healthStat;
    }
}
