using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    static void HudInContainers()
    {
        Assert.NotNull(GameObject.Find("StatsContainer").transform.Find("Stats(Clone)"));
        Assert.NotNull(GameObject.Find("AmmoContainer").transform.Find("Ammo(Clone)"));
        Assert.NotNull(GameObject.Find("ReticuleContainer").transform.Find("Reticule(Clone)"));
    }

    [Fact]
    public void ArenaGoesLiveWithPlayerBotsPickupsAndTrackOne()
    {
        Play.Load("arena", 1, 2);
        GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
        Assert.True(controller.gameState && controller.gameEnvironment.gameState);
        Assert.Equal(1, controller.gameEnvironment.currentRealPlay);
        HudInContainers();
        Assert.Single(Play.Tagged("Player"));
        Assert.Equal(2, Play.Bots.Length);
        Assert.All(Play.Tagged("Player").Concat(Play.Bots), entity => Assert.True(Play.AtCorner(entity)));
        Assert.Equal(2, Play.Tagged("HealthPickup").Length);
        Assert.Equal(2, Play.Tagged("AmmoPickup").Length);
        Assert.Equal(2, Play.Tagged("MusicPickup").Length);
        MusicManagerV2 music = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();
        Assert.True(music.musicOne && music.audioOne.isPlaying);
        Assert.Equal(1f, music.audioOne.volume);
    }
}
