/*
 * Checks what each stage holds one frame after it loads: HUD clones in their containers, the
 * player and bot counts, spawn corners, pickups, and which music system plays. HudInContainers is
 * the shared HUD check. Each Play.Load here passes 1 for frames, so it runs a single frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    static void HudInContainers()
    {
        // Each HUD prefab clone must be a child of its own container.
        Assert.NotNull(GameObject.Find("StatsContainer").transform.Find("Stats(Clone)"));
        Assert.NotNull(GameObject.Find("AmmoContainer").transform.Find("Ammo(Clone)"));
        Assert.NotNull(GameObject.Find("ReticuleContainer").transform.Find("Reticule(Clone)"));
    }

    [Fact]
    public void ArenaGoesLiveWithPlayerBotsPickupsAndTrackOne()
    {
        // Keeps two bots and runs a single frame.
        Play.Load("arena", 2, 1);
        GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
        // The controller and its environment are both in the live state, with currentRealPlay at
        // 1.
        Assert.True(controller.gameState && controller.gameEnvironment.gameState);
        Assert.Equal(1, controller.gameEnvironment.currentRealPlay);
        HudInContainers();
        Assert.Single(Play.Tagged("Player"));
        Assert.Equal(2, Play.Bots.Length);
        // The player and every bot start at a corner.
        Assert.All(Play.Tagged("Player").Concat(Play.Bots), entity => Assert.True(Play.AtCorner(entity)));
        Assert.Equal(2, Play.Tagged("HealthPickup").Length);
        Assert.Equal(2, Play.Tagged("AmmoPickup").Length);
        Assert.Equal(2, Play.Tagged("MusicPickup").Length);
        MusicManagerV2 music = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();
        // Track one plays at volume 1, and the controller holds this same manager.
        Assert.True(music.musicOne && music.audioOne.isPlaying);
        Assert.Equal(1f, music.audioOne.volume);
        Assert.Same(music, controller.musicController);
    }

    [Fact]
    public void StageOneHasThePlayerAlonePickupsAndMusicThatPPauses()
    {
        Play.Load("stage-one", 0, 1);
        HudInContainers();
        Assert.True(Play.AtCorner(Play.Player));
        Assert.Empty(Play.Bots);
        Assert.Equal(2, Play.Tagged("HealthPickup").Length);
        Assert.Equal(2, Play.Tagged("AmmoPickup").Length);
        // Stage one uses MusicManager, which starts on the first setlist entry with the other two
        // silent.
        MusicManager music = GameObject.Find("Music").GetComponent<MusicManager>();
        Assert.Same(music.setlist[0], music.currentMusic);
        Assert.True(music.currentMusic.isPlaying);
        Assert.False(music.setlist[1].isPlaying || music.setlist[2].isPlaying);
        // One frame holding "p" stops the current track.
        Play.Frames(1, "p");
        Assert.False(music.currentMusic.isPlaying);
    }

    [Fact]
    public void StageTwoHasThePlayerStageTwoBotsAndPickups()
    {
        Play.Load("stage-two", 2, 1);
        HudInContainers();
        Assert.Single(Play.Tagged("Player"));
        Assert.Equal(2, Play.Bots.Length);
        // Every bot carries StageTwoBotPathfinding.
        Assert.All(Play.Bots, bot => Assert.NotNull(bot.GetComponent<StageTwoBotPathfinding>()));
        Assert.All(Play.Tagged("Player").Concat(Play.Bots), entity => Assert.True(Play.AtCorner(entity)));
        Assert.Equal(2, Play.Tagged("HealthPickup").Length);
        Assert.Equal(2, Play.Tagged("AmmoPickup").Length);
        // Stage two uses MusicManagerV2 and starts on track one.
        Assert.True(GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>().musicOne);
    }
}
