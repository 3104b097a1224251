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
        var PLAYER_FOLDER = Resources.Load("Player/StageOnePlayer", typeof(GameObject)) as GameObject;

        var BOT_FOLDER_ONE = Resources.Load("BotPlayers/Bot_One", typeof(GameObject)) as GameObject;

        var BOT_FOLDER_TWO = Resources.Load("BotPlayers/Bot_Two", typeof(GameObject)) as GameObject;

        var STAGE_ONE_SPAWN_FOLDER = GameObject.Find("StageOneSpawningSystem").GetComponent<StageOnePlayerSpawnManager>();

        var STATS_FOLDER = Resources.Load("Player/Stats", typeof(GameObject)) as GameObject;

        var AMMO_FOLDER = Resources.Load("Player/Ammo", typeof(GameObject)) as GameObject;

        var RETICULE_FOLDER = Resources.Load("Player/Reticule", typeof(GameObject)) as GameObject;

        var MUSIC_FOLDER = Resources.Load("ArenaElements/MusicManager", typeof(GameObject)) as GameObject;

        player = PLAYER_FOLDER.GetComponent<StageOnePlayerController>();

        playerList = STAGE_ONE_SPAWN_FOLDER.GetComponent<StageOnePlayerSpawnManager>(); 

        statsRef = STATS_FOLDER;
        ammoRef = AMMO_FOLDER;
        reticuleRef = RETICULE_FOLDER;

        

        // Human instantiation
        playerList.humanList[0] = PLAYER_FOLDER;

        // Stats instantiation
        var STATS_FOLDER_CLONE = Instantiate(statsRef);

        // Ammo instantiation
        var AMMO_FOLDER_CLONE = Instantiate(ammoRef);

        // Reticule instantiation
        var RETICULE_CLONE = Instantiate(reticuleRef);

        STATS_FOLDER_CLONE.transform.SetParent(GameObject.Find("StatsContainer").transform, false);
        AMMO_FOLDER_CLONE.transform.SetParent(GameObject.Find("AmmoContainer").transform, false);
        RETICULE_CLONE.transform.SetParent(GameObject.Find("ReticuleContainer").transform, false);

        musicController = MUSIC_FOLDER.GetComponent<MusicManagerV2>();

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
