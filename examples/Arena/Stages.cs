// The host's part, which Unity's editor and scene files play in the game: each stage's scene and prefabs,
// built in code and named, tagged and layered as the scripts look them up, then loaded through the stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Load builds and registers every stage's prefabs whichever stage is named, then hands the host
/// only that stage's scene objects. Status afterwards reads the running scene back by tag and name.
/// </summary>
public static class Stages
{
    /// <summary>
    /// These are the names Main accepts. Load treats any name other than the first two as stage
    /// two.
    /// </summary>
    public static readonly string[] names = { "arena", "stage-one", "stage-two" };

    /// <summary>
    /// Every player and bot is put on this layer, and the bot test puts its extra entity on it too.
    /// </summary>
    public const int EntityLayer = 8;
    /// <summary>
    /// These are the child names for the music objects. For stage one, their count of three also
    /// sizes the setlist and its beatsPerMin array.
    /// </summary>
    static readonly string[] tracks = { "PressStart", "Kevin_MacLeod_Bach", "Reel_To_Reel-Punk_Rock_Opera" };
    /// <summary>
    /// The player spawn points are the four corners of a 40 by 40 square centred on the origin, at
    /// ground height.
    /// </summary>
    public static readonly Vector3[] corners = { new Vector3(-20, 0, -20), new Vector3(20, 0, -20), new Vector3(-20, 0, 20), new Vector3(20, 0, 20) };

    /// <summary>
    /// Parenting with worldPositionStays false and then setting localPosition makes the position
    /// relative to the parent. A null parent leaves the object at the root, where local and world
    /// positions agree. The initializer sets the tag only after the constructor has added the
    /// components.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position, string tag, params Type[] components)
    {
        var gameObject = new GameObject(name, components) { tag = tag };
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = position;
        return gameObject;
    }

    /// <summary>
    /// Children are named by index: "HealthSpawn" with two positions gives HealthSpawn0 and
    /// HealthSpawn1. The callers' parents sit at the origin, so each point's world position equals
    /// the one given.
    /// </summary>
    static Transform[] Points(GameObject parent, string name, params Vector3[] positions) =>
        positions.Select((position, i) => Make(name + i, parent.transform, position, "Untagged").transform).ToArray();

    // A player or bot: an entity with its agent and collider, and a gun child with its effects.
    static GameObject Entity(string name, string tag, string gun, params Type[] scripts)
    {
        // Every script but the last goes on the entity beside the agent and collider, and the last
        // goes on the gun child. So a player's controller, or a bot's health and pathfinding, sit
        // on the entity, and the shooting script sits on the gun. This order also decides which
        // MonoBehaviour GetComponent finds first.
        var entity = Make(name, null, Vector3.zero, tag, scripts.Take(scripts.Length - 1).Concat(new[] { typeof(NavMeshAgent), typeof(CapsuleCollider) }).ToArray());
        entity.layer = EntityLayer;
        // The collider's centre is raised to 1, the same height as the gun child made below.
        entity.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        Make(gun, entity.transform, new Vector3(0, 1, 0), "Untagged", scripts.Last(), typeof(ParticleSystem), typeof(LineRenderer), typeof(Light));
        return entity;
    }

    static GameObject Player(string name, Type controller, Type shooting)
    {
        GameObject player = Entity(name, "Player", "ShootingPoint", controller, shooting);
        // The camera rides as a child at height 1.6 and is tagged MainCamera, which is how
        // Camera.main finds it once the player is in the scene.
        var camera = Make("Main Camera", player.transform, new Vector3(0, 1.6f, 0), "MainCamera", typeof(Camera), typeof(CameraControl));
        // These references point inside the prefab's own hierarchy, so Instantiate remaps them to
        // the copies.
        camera.GetComponent<CameraControl>().cam = camera.GetComponent<Camera>();
        camera.GetComponent<CameraControl>().target = player;
        return player;
    }

    static GameObject Bot(string name, Type health, Type pathfinding, Type shooting)
    {
        // A bot's gun child is named Gun, where the player's is ShootingPoint. The tests reach a
        // bot's shooting script through transform.Find("Gun").
        GameObject bot = Entity(name, "Bot", "Gun", health, pathfinding, shooting);
        Make("Eyes", bot.transform, new Vector3(0, 1.6f, 0), "Untagged");
        return bot;
    }

    static GameObject Pickup(string tag, Type colliders)
    {
        // Name and tag are the same string, and Status lists pickups by that tag. The stage's
        // colliders script sits beside the rotation script.
        GameObject pickup = Make(tag, null, Vector3.zero, tag, typeof(CapsuleCollider), colliders, typeof(PickupRotation));
        pickup.GetComponent<CapsuleCollider>().height = 1;
        return pickup;
    }

    // A HUD element holding a Text.
    static GameObject Label(string name, string tag, Transform parent)
    {
        GameObject label = Make(name, parent, Vector3.zero, tag);
        Make("Text", label.transform, Vector3.zero, "Untagged", typeof(Text));
        return label;
    }

    /// <summary>
    /// Registers the object under the Resources path and returns it unchanged, so building and
    /// registering nest in one call.
    /// </summary>
    static GameObject Asset(string path, GameObject asset)
    {
        Resources.Register(path, asset);
        return asset;
    }

    static GameObject MusicPrefab()
    {
        GameObject music = Make("MusicManager", null, Vector3.zero, "MusicManager", typeof(MusicManagerV2));
        foreach (string track in tracks)
            Make(track, music.transform, Vector3.zero, "Untagged", typeof(AudioSource));
        return music;
    }

    // The spawning system's lists are sized here; the game controller hands the player and bot prefabs to them.
    static GameObject Spawning(string name, int bots, Type colliders, params Type[] managers)
    {
        GameObject system = Make(name, null, Vector3.zero, "Untagged", managers);
        // This is dynamic because the player spawn manager's type differs by stage. The first
        // managers entry must be that manager, and it must have these four fields.
        dynamic players = system.GetComponent(managers[0]);
        players.humanList = new GameObject[1];
        // With two bots, playerList has three slots, the human plus both bots. Stage one passes
        // zero bots, which leaves botList empty and playerList one slot long.
        players.botList = new GameObject[bots];
        players.playerList = new GameObject[1 + bots];
        players.spawnPoints = Points(system, "PlayerSpawn", corners);
        // GetComponent gives null for a manager not in the list. Every stage adds health and ammo
        // managers, but only the arena adds a music one, hence the check below.
        HealthPickupSpawnManager health = system.GetComponent<HealthPickupSpawnManager>();
        health.healthPickup = Pickup("HealthPickup", colliders);
        // Health, ammo and music spawns pair up at x = -20 and 20, on the rows z = -10, 0 and 10,
        // half a unit up.
        health.spawnPoints = Points(system, "HealthSpawn", new Vector3(-20, 0.5f, -10), new Vector3(20, 0.5f, -10));
        AmmoPickupSpawnManager ammo = system.GetComponent<AmmoPickupSpawnManager>();
        ammo.ammoPickup = Pickup("AmmoPickup", colliders);
        ammo.spawnPoints = Points(system, "AmmoSpawn", new Vector3(-20, 0.5f, 0), new Vector3(20, 0.5f, 0));
        MusicPickupSpawnManager music = system.GetComponent<MusicPickupSpawnManager>();
        if (music != null)
        {
            music.musicPickup = Pickup("MusicPickup", colliders);
            music.spawnPoints = Points(system, "MusicSpawn", new Vector3(-20, 0.5f, 10), new Vector3(20, 0.5f, 10));
        }
        return system;
    }

    static GameObject Waypoints()
    {
        GameObject waypoints = Make("WaypointSystem", null, Vector3.zero, "Untagged", typeof(WaypointManager));
        // There are four waypoints, 10 units out along each horizontal axis.
        waypoints.GetComponent<WaypointManager>().waypoints = Points(waypoints, "Waypoint", new Vector3(-10, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 0, -10), new Vector3(0, 0, 10));
        return waypoints;
    }

    static GameObject Beat(string name, string tag, Type script)
    {
        // Beat graphics start 600 units out on x in their parent's space and are registered under
        // "UI/" plus their name.
        GameObject beat = Make(name, null, new Vector3(600, 0, 0), tag, typeof(RectTransform), typeof(Image), script);
        return Asset("UI/" + name, beat);
    }

    // Registers the prefabs, seeds Random and loads the stage's scene.
    public static void Load(string stage, int seed)
    {
        // Seeding comes first, so every later Random draw, during loading or play, follows the
        // seed.
        Random.InitState(seed);
        GameObject canvas = Make("Canvas", null, Vector3.zero, "Untagged", typeof(RectTransform));
        foreach (string container in new[] { "StatsContainer", "AmmoContainer", "ReticuleContainer", "BeatGraphicContainer", "BeatMapGraphics" })
            Make(container, canvas.transform, Vector3.zero, "Untagged", typeof(RectTransform));
        // The Stats prefab holds the Health and Armour labels, whose tags Status reads through
        // Shown.
        GameObject stats = Asset("Player/Stats", Make("Stats", null, Vector3.zero, "Untagged", typeof(RectTransform)));
        Label("Health", "Health", stats.transform);
        Label("Armour", "Armour", stats.transform);
        Asset("Player/Ammo", Label("Ammo", "AmmoCount", null));
        Asset("Player/Reticule", Make("Reticule", null, Vector3.zero, "Untagged", typeof(RectTransform), typeof(Image)));
        Asset("ArenaElements/MusicManager", MusicPrefab());
        // Only the first beat prefab is kept, for the arena's BeatGraphicManager; the second is
        // only registered.
        GameObject beat = Beat("Beat", "MusicOneBeat", typeof(MusicOneBeatScript));
        Beat("SongThreeBeat", "MusicThreeBeat", typeof(MusicThreeBeatScript));

        // Only this player prefab gets the HealthText and ArmourText children; the stage-one and
        // stage-two players are built without them.
        GameObject player = Asset("Player/Player", Player("Player", typeof(PlayerController), typeof(PlayerShooting)));
        Make("HealthText", player.transform, Vector3.zero, "Untagged", typeof(Text), typeof(HealthText));
        Make("ArmourText", player.transform, Vector3.zero, "Untagged", typeof(Text), typeof(ArmourText));
        Asset("Player/StageOnePlayer", Player("StageOnePlayer", typeof(StageOnePlayerController), typeof(PlayerShooting)));
        Asset("Player/StageTwoPlayer", Player("StageTwoPlayer", typeof(StageTwoPlayerController), typeof(StageTwoPlayerShooting)));
        foreach (string name in new[] { "Bot_One", "Bot_Two" })
            Asset("BotPlayers/" + name, Bot(name, typeof(BotHealth), typeof(BotPathfinding), typeof(BotShooting)));
        foreach (string name in new[] { "StageTwo_Bot_One", "StageTwo_Bot_Two" })
            Asset("BotPlayers/" + name, Bot(name, typeof(StageTwoBotHealth), typeof(StageTwoBotPathfinding), typeof(StageTwoBotShooting)));

        // Main accepts only the three names, so the final else branch is stage two.
        if (stage == "arena")
        {
            GameObject manager = Make("BeatGraphicManager", null, Vector3.zero, "Untagged", typeof(BeatGraphicManager));
            manager.GetComponent<BeatGraphicManager>().beatGraphic = beat;
            Host.Load(canvas, Make("GameController", null, Vector3.zero, "GameController", typeof(GameController)),
                Spawning("SpawningSystem", 2, typeof(Colliders), typeof(PlayerSpawnManager), typeof(HealthPickupSpawnManager), typeof(AmmoPickupSpawnManager), typeof(MusicPickupSpawnManager)),
                Waypoints(), Make("BeatGraphicController", null, Vector3.zero, "Untagged", typeof(BeatGraphicController)), manager);
        }
        else if (stage == "stage-one")
        {
            // Stage one uses MusicManager on an object named Music, which Status finds by that
            // name. Its setlist is the three AudioSource children.
            GameObject music = Make("Music", null, Vector3.zero, "Untagged", typeof(MusicManager));
            MusicManager first = music.GetComponent<MusicManager>();
            first.setlist = tracks.Select(track => Make(track, music.transform, Vector3.zero, "Untagged", typeof(AudioSource)).GetComponent<AudioSource>()).ToArray();
            first.beatsPerMin = new int[tracks.Length];
            foreach (AudioSource source in first.setlist)
                source.enabled = false;
            Host.Load(canvas, Make("GameController", null, Vector3.zero, "GameController", typeof(StageOneGameController)),
                Spawning("StageOneSpawningSystem", 0, typeof(StageOneColliders), typeof(StageOnePlayerSpawnManager), typeof(PickupRespawn), typeof(HealthPickupSpawnManager), typeof(AmmoPickupSpawnManager)),
                music);
        }
        else
        {
            // Stage two gets waypoints but no music object at load, so Status reports "music:
            // none" unless a MusicManager-tagged object appears.
            Host.Load(canvas, Make("GameController", null, Vector3.zero, "GameController", typeof(StageTwoGameController)),
                Spawning("StageTwoSpawningSystem", 2, typeof(StageTwoColliders), typeof(StageTwoPlayerSpawnManager), typeof(PickupRespawn), typeof(HealthPickupSpawnManager), typeof(AmmoPickupSpawnManager)),
                Waypoints());
        }
    }

    /// <summary>
    /// Reads the first Text on the first in-scene object with the tag, or in its children. With no
    /// such object it gives null, which prints as nothing.
    /// </summary>
    static string Shown(string tag) => GameObject.FindGameObjectWithTag(tag)?.GetComponentInChildren<Text>().text;

    static string Music()
    {
        MusicManagerV2 music = GameObject.FindGameObjectWithTag("MusicManager")?.GetComponent<MusicManagerV2>();
        // The track is the first flag set in the order musicOne, musicTwo, otherwise 3. Volumes
        // show two decimals, so 1, 0.25 and 0 print as 1.00/0.25/0.00.
        if (music != null)
            return $"music: track {(music.musicOne ? 1 : music.musicTwo ? 2 : 3)}, volumes {music.audioOne.volume:0.00}/{music.audioTwo.volume:0.00}/{music.audioThree.volume:0.00}";
        // Falls back to stage one's Music object by name. With neither present, it reports none.
        MusicManager first = GameObject.Find("Music")?.GetComponent<MusicManager>();
        return first == null ? "music: none" : "music: track 1 " + (first.currentMusic.isPlaying ? "playing" : "paused");
    }

    // One line of what a player sees and hears.
    public static string Status()
    {
        var parts = new List<string> { $"t={Time.time:0.00}" };
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Vector3 forward = player.transform.forward;
            // Heading is a compass angle from +z turning toward +x. Forward (1,0,0) gives
            // atan2(1,0) = 90, and forward (-1,0,0) gives -90, which the +360 and % 360 turn into
            // 270, so values fall in [0, 360) before rounding.
            parts.Add($"player {player.transform.position} heading {(Math.Atan2(forward.x, forward.z) * 180 / Math.PI + 360) % 360:0}");
        }
        // A missing camera leaves fov blank.
        parts.Add($"health {Shown("Health")} ammo {Shown("AmmoCount")} fov {Camera.main?.fieldOfView:0}");
        parts.Add(Music());
        // Counts the beat graphics of both kinds in the scene.
        parts.Add("beats " + (GameObject.FindGameObjectsWithTag("MusicOneBeat").Length + GameObject.FindGameObjectsWithTag("MusicThreeBeat").Length));
        foreach (GameObject bot in GameObject.FindGameObjectsWithTag("Bot"))
            parts.Add($"{bot.name} {bot.GetComponent<BotHealth>()?.botCurrentHealth ?? bot.GetComponent<StageTwoBotHealth>().botCurrentHealth} {bot.transform.position}");
        foreach (string tag in new[] { "HealthPickup", "AmmoPickup", "MusicPickup" })
            parts.AddRange(GameObject.FindGameObjectsWithTag(tag).Select(pickup => $"{tag} {pickup.transform.position}"));
        // The parts become the single line Main prints after each input line.
        return string.Join(" | ", parts);
    }
}
