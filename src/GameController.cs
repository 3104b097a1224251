using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject statsRef;
    public GameObject ammoRef;
    public GameObject reticuleRef;

    public PlayerController player;
    public PlayerSpawnManager playerList;
    public MusicManagerV2 musicController;

    public bool gameState;

    public Lobby gameEnvironment = new Lobby(8, 0, 0, 2, false); //this only runs before the game is playable.  This is how we setup the game and control the flow of events.

    public class Lobby
    {
        //This is the maximum amount of playable entities that hold scripts and components in the game environment.
        public int maxPlay;
        //This is the amount of real players in the game environment.  Ex. Number of Human Controlled players
        public int currentRealPlay;
        //This is the amount of players controlled by non-players.
        public int currentBotPlay;
        //This is required amount of real players.  This is used to satisfy the conditions in ordered to in content with in game mechanics.
        public int reqPlay;


        public bool gameState;

        public Lobby(int maxP, int humanP, int botP, int reqP, bool live)
        {
            maxPlay = maxP;
            currentRealPlay = humanP;
            currentBotPlay = botP;
            reqPlay = reqP;

            gameState = live;
        }
    }

    /// <summary>
    /// Loads the player, bot and UI prefabs from Resources and fills the spawn lists; humanList
    /// needs one slot and botList needs two.
    /// </summary>
    void GameInstantiate()
    {
        GameObject Player = Resources.Load("Player/Player", typeof(GameObject)) as GameObject;
        GameObject BotPlayerOne = Resources.Load("BotPlayers/Bot_One", typeof(GameObject)) as GameObject;
        GameObject BotPlayerTwo = Resources.Load("BotPlayers/Bot_Two", typeof(GameObject)) as GameObject;

        PlayerSpawnManager playerControl = GameObject.Find("SpawningSystem").GetComponent<PlayerSpawnManager>();

        GameObject StatsRef = Resources.Load("Player/Stats", typeof(GameObject)) as GameObject;
        GameObject AmmoRef = Resources.Load("Player/Ammo", typeof(GameObject)) as GameObject;
        GameObject ReticuleRef = Resources.Load("Player/Reticule", typeof(GameObject)) as GameObject;
        GameObject musicManager = Resources.Load("ArenaElements/MusicManager", typeof(GameObject)) as GameObject;

        //All Instances are Initiated after the above resources are pulled from their rescive locations
        player = Player.GetComponent<PlayerController>();
        // playerControl is already the PlayerSpawnManager, so this gives back the same component.
        playerList = playerControl.GetComponent<PlayerSpawnManager>();

        statsRef = StatsRef;
        ammoRef = AmmoRef;
        reticuleRef = ReticuleRef;

        // The lists hold prefab assets from Resources, not scene instances.
        playerList.humanList[0] = Player;
        playerList.botList[0] = BotPlayerOne;
        playerList.botList[1] = BotPlayerTwo;

        GameObject StatsObject = Instantiate(statsRef);
        GameObject AmmoObject = Instantiate(ammoRef);
        GameObject ReticuleObject = Instantiate(reticuleRef);

        // The three container objects must already exist in the scene; false keeps each prefab's
        // local layout.
        StatsObject.transform.SetParent(GameObject.Find("StatsContainer").transform, false);
        AmmoObject.transform.SetParent(GameObject.Find("AmmoContainer").transform, false);
        ReticuleObject.transform.SetParent(GameObject.Find("ReticuleContainer").transform, false);

        // Only the music manager is instantiated here; player is the component on the loaded
        // prefab.
        musicController = Instantiate(musicManager).GetComponent<MusicManagerV2>();

        player.enabled = true;
        playerList.enabled = true;
        musicController.enabled = true;
    }

    //These processes initiate during the lobby construction.
    void Awake()
    {
        // Marks the game live and counts the local human before the scene is built.
        gameState = true;
        gameEnvironment.gameState = true;
        gameEnvironment.currentRealPlay++;
        
        GameInstantiate();
    }
}
