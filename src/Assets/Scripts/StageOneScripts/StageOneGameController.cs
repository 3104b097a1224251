/*
 * Starts stage one from Awake: it marks the lobby live, counts one human, then loads the player,
 * stats, ammo, reticule and music manager prefabs from Resources. The player prefab is written
 * into humanList[0] of the StageOneSpawningSystem spawn manager, whose Spawn reads that slot. The
 * three UI prefabs are instantiated under the scene's StatsContainer, AmmoContainer and
 * ReticuleContainer objects. The player controller and music manager it enables are looked up on
 * the loaded prefab assets, not on instances.
 */
using UnityEngine;

public class StageOneGameController : MonoBehaviour
{
    public GameObject statsRef;
    public GameObject ammoRef;
    public GameObject reticuleRef;
    public StageOnePlayerController player;
    public StageOnePlayerSpawnManager playerList;
    public MusicManagerV2 musicController;
    public bool gameState;

    /// <summary>
    /// Lobby holds the player counts and a live flag; gameEnvironment starts with 8 maximum, 0
    /// humans, 0 bots, 2 required and not live.
    /// </summary>
    public class Lobby
    {
        // Base Variables
        public int maxPlay;
        public int currentRealPlay;
        public int currentBotPlay;
        public int reqPlay;
        public bool gameState;

        public Lobby(int maxP, int humanP, int botP, int reqP, bool live)
        {
            maxPlay = maxP;         //max players
            currentRealPlay = humanP;   //current Human players
            currentBotPlay = botP;    //current Bot players
            reqPlay = reqP;         //required players
            gameState = live;
        }
    }

    public Lobby gameEnvironment = new Lobby(8, 0, 0, 2, false);

    private void GameInstantiate()
    {
        var playerOne = Resources.Load("Player/StageOnePlayer", typeof(GameObject)) as GameObject;

        var botPlayerOne = Resources.Load("BotPlayers/Bot_One", typeof(GameObject)) as GameObject;

        var botPlayerTwo = Resources.Load("BotPlayers/Bot_Two", typeof(GameObject)) as GameObject;

        var playerSpawnSystem = GameObject.Find("StageOneSpawningSystem").GetComponent<StageOnePlayerSpawnManager>();

        var playerStats = Resources.Load("Player/Stats", typeof(GameObject)) as GameObject;

        var playerAmmo = Resources.Load("Player/Ammo", typeof(GameObject)) as GameObject;

        var playerReticule = Resources.Load("Player/Reticule", typeof(GameObject)) as GameObject;

        var musicManager = Resources.Load("ArenaElements/MusicManager", typeof(GameObject)) as GameObject;

        player = playerOne.GetComponent<StageOnePlayerController>();

        playerList = playerSpawnSystem.GetComponent<StageOnePlayerSpawnManager>(); 

        statsRef = playerStats;
        ammoRef = playerAmmo;
        reticuleRef = playerReticule;

        

        // Human instantiation
        playerList.humanList[0] = playerOne;

        // Stats instantiation
        var statsClone = Instantiate(statsRef);

        // Ammo instantiation
        var ammoClone = Instantiate(ammoRef);

        // Reticule instantiation
        var reticuleClone = Instantiate(reticuleRef);

        // Passing false keeps each clone's local position, rotation and scale relative to its new
        // container instead of keeping its world placement.
        statsClone.transform.SetParent(GameObject.Find("StatsContainer").transform, false);
        ammoClone.transform.SetParent(GameObject.Find("AmmoContainer").transform, false);
        reticuleClone.transform.SetParent(GameObject.Find("ReticuleContainer").transform, false);

        musicController = musicManager.GetComponent<MusicManagerV2>();

        // Enable Key Components
        player.enabled = true;
        playerList.enabled = true;
        musicController.enabled = true;
    }

    void Awake()
    {
        gameState = true;
        gameEnvironment.gameState = true;
        gameEnvironment.currentRealPlay++;

        GameInstantiate();
    }
}
