/*
 * Sets up the stage in Awake. It loads the player prefab, two bot prefabs, the HUD pieces and the
 * music manager from Resources, and registers the prefabs with the spawning system. It then
 * instantiates the HUD pieces under their named containers and enables the player, spawn manager
 * and music components. It also marks the game as live in a Lobby record and counts one human
 * player.
 */
using UnityEngine;

public class StageTwoGameController : MonoBehaviour
{
    public GameObject statsRef;
    public GameObject ammoRef;
    public GameObject reticuleRef;

    public StageTwoPlayerController player;
    public StageTwoPlayerSpawnManager playerList;
    public MusicManagerV2 musicController;

    public bool gameState;

    public Lobby gameEnvironment = new Lobby(8, 0, 0, 2, false);

    private void GameInstantiate()
    {
        GameObject playerOne = Resources.Load("Player/StageTwoPlayer", typeof(GameObject)) as GameObject;
        GameObject botPlayerOne = Resources.Load("BotPlayers/StageTwo_Bot_One", typeof(GameObject)) as GameObject;
        GameObject botPlayerTwo = Resources.Load("BotPlayers/StageTwo_Bot_Two", typeof(GameObject)) as GameObject;
        StageTwoPlayerSpawnManager playerSpawnSystem = GameObject.Find("StageTwoSpawningSystem").GetComponent<StageTwoPlayerSpawnManager>();

        GameObject playerStats = Resources.Load("Player/Stats", typeof(GameObject)) as GameObject;
        GameObject playerAmmo = Resources.Load("Player/Ammo", typeof(GameObject)) as GameObject;
        GameObject playerReticule = Resources.Load("Player/Reticule", typeof(GameObject)) as GameObject;
        GameObject musicManager = Resources.Load("ArenaElements/MusicManager", typeof(GameObject)) as GameObject;

        player = playerOne.GetComponent<StageTwoPlayerController>();
        playerList = playerSpawnSystem.GetComponent<StageTwoPlayerSpawnManager>();
        statsRef = playerStats;
        ammoRef = playerAmmo;
        reticuleRef = playerReticule;

        // Fills the prefab slots that the spawn manager's Spawn reads. humanList needs at least
        // one entry and botList at least two.
        playerList.humanList[0] = playerOne;
        playerList.botList[0] = botPlayerOne;
        playerList.botList[1] = botPlayerTwo;


        GameObject statsClone = Instantiate(statsRef);
        GameObject ammoClone = Instantiate(ammoRef);
        GameObject reticuleClone = Instantiate(reticuleRef);

        // Passing false to SetParent keeps each HUD clone's local layout relative to its container
        // instead of keeping its world position.
        statsClone.transform.SetParent(GameObject.Find("StatsContainer").transform, false);
        ammoClone.transform.SetParent(GameObject.Find("AmmoContainer").transform, false);
        reticuleClone.transform.SetParent(GameObject.Find("ReticuleContainer").transform, false);

        musicController = Instantiate(musicManager).GetComponent<MusicManagerV2>();

        player.enabled = true;
        playerList.enabled = true;
        musicController.enabled = true;

    }

    void Awake()
    {
        gameState = true;
        gameEnvironment.gameState = true;
        gameEnvironment.currentRealPlay += 1;
        GameInstantiate();
    }

    /// <summary>
    /// Plain data record for the match: maximum players, human and bot counts, players required,
    /// and whether the game is live. The default instance allows 8 players and requires 2.
    /// </summary>
    public class Lobby
    {
        public int maxPlay;
        public int currentRealPlay;
        public int currentBotPlay;
        public int reqPlay;
        public bool gameState;

        public Lobby (int maxP, int humanP, int botP, int reqP, bool live)
        {
            maxPlay = maxP;
            currentRealPlay = humanP;
            currentBotPlay = botP;
            reqPlay = reqP;
            gameState = live;
        }

    }
}
