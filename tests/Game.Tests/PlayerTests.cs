/*
 * Covers player movement, aiming field of view, turning, quitting, firing rate, reloading, HUD
 * text, and death with respawn across the stages. Gun is read as dynamic so the stage-specific
 * shooting fields resolve at run time; the stage-one test casts it to PlayerShooting.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Found again on each use, so it reflects the gun's current enabled state.
    /// </summary>
    static dynamic Gun => Play.Player.transform.Find("ShootingPoint").GetComponent<MonoBehaviour>();

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-one")]
    [InlineData("stage-two")]
    public void PlayerWalksRunsAimsTurnsAndQuits(string stage)
    {
        Play.Load(stage);
        Transform player = Play.Player.transform;
        // Starts at z = -30 facing +z. Fifty frames of walking cover 10 units, running covers 20,
        // and aimed walking backward covers 5.
        player.position = new Vector3(0, 0, -30);
        player.rotation = Quaternion.identity;
        Play.Frames(50, "w");
        Play.Near(new Vector3(0, 0, -20), player.position);
        Play.Frames(50, "w", "left shift");
        Play.Near(new Vector3(0, 0, 0), player.position);
        Play.Frames(10, "mouse 1");
        // After 10 aiming frames the field of view is within 36 to 40, and 10 frames after release
        // it is within 60 to 63.7.
        Assert.InRange(Camera.main.fieldOfView, 36f, 40f);
        Play.Frames(50, "mouse 1", "s");
        Play.Near(new Vector3(0, 0, -5), player.position);
        Play.Frames(10);
        Assert.InRange(Camera.main.fieldOfView, 60f, 63.7f);
        // One frame with Input.Hold's second argument at 30 turns the player from +z to face +x.
        Input.Hold(new string[0], 30);
        Host.Frame();
        Play.Near(Vector3.right, player.forward);
        Play.Frames(1, "escape");
        Assert.True(Host.quit);
    }

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-two")]
    public void ShotDamagesTheBotAheadOncePerIntervalAndReloadRefills(string stage)
    {
        // Keeps one bot, runs 160 frames, then places the bot 10 units straight ahead.
        Play.Load(stage, 1, 160);
        GameObject bot = Play.Bots[0];
        Transform player = Play.Player.transform;
        bot.transform.position = player.position + player.forward * 10;
        dynamic gun = Gun;
        Play.Frames(1, "mouse 0");
        // One shot takes the magazine from 10 to 9 and the bot's health from 100 down by
        // shotDamage.
        Assert.Equal(9, (int)gun.playerCurrentMagAmmo);
        Assert.Equal(100 - (int)gun.shotDamage, (int)((dynamic)bot.GetComponent<MonoBehaviour>()).botCurrentHealth);
        Play.Frames(1);
        // A second shot two frames later does not fire, so the magazine stays at 9.
        Play.Frames(1, "mouse 0");
        Assert.Equal(9, (int)gun.playerCurrentMagAmmo);
        Play.Frames(1, "r");
        Play.Frames(48);
        // Forty-nine frames after "r" the magazine is still 9. Three frames later the HUD shows
        // 10/49, so one round moved from a reserve of 50.
        Assert.Equal(9, (int)gun.playerCurrentMagAmmo);
        Play.Frames(3);
        Assert.Equal("10/49", Play.Shown("AmmoCount"));
        // With an empty magazine and 4 in reserve, a reload moves all 4, giving "4/0".
        gun.playerCurrentMagAmmo = 0;
        gun.playerCurrentTotalAmmo = 4;
        Play.Frames(1, "r");
        Play.Frames(51);
        Assert.Equal("4/0", Play.Shown("AmmoCount"));
    }

    [Fact]
    public void ReloadWaitsOutTheGraceTakesWhatTheMagazineLacksAndAnEmptyMagazineDoesNotFire()
    {
        Play.Load("stage-one");
        PlayerShooting gun = Gun;
        gun.playerCurrentMagAmmo = 3;
        Play.Frames(1, "r");
        Play.Frames(60);
        // The first "r" right after load leaves 3 rounds even 60 frames later.
        Assert.Equal(3, gun.playerCurrentMagAmmo);
        Play.Frames(1, "r");
        Play.Frames(51);
        // The second reload fills to 10 and takes the 7 missing rounds from 50, leaving 43.
        Assert.Equal(10, gun.playerCurrentMagAmmo);
        Assert.Equal(43, gun.playerCurrentTotalAmmo);
        gun.playerCurrentMagAmmo = 0;
        Play.Frames(1, "mouse 0");
        Assert.Equal(0, gun.playerCurrentMagAmmo);
        // With an empty magazine, firing spends nothing and the muzzle light stays off.
        Assert.False(gun.GetComponent<Light>().enabled);
    }

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-one")]
    [InlineData("stage-two")]
    public void HitPlayerShowsItsHealthAndOnDeathRespawnsAtASpawnPointTwoSecondsLater(string stage)
    {
        Play.Load(stage);
        GameObject player = Play.Player;
        ((dynamic)player.GetComponent<MonoBehaviour>()).TakeDamage(25, Vector3.zero);
        Play.Frames(1);
        Assert.Equal("75", Play.Shown("Health"));
        player.transform.position = Vector3.zero;
        // Holding "o" at the origin kills the player. Within two frames the agent, collider and
        // gun are off. One hundred frames later the player is at a corner, they are back on, and
        // health shows "100".
        Play.Frames(1, "o");
        Play.Frames(2);
        Assert.False(player.GetComponent<NavMeshAgent>().enabled || player.GetComponent<CapsuleCollider>().enabled || Gun.enabled);
        Play.Frames(100);
        Assert.True(Play.AtCorner(player));
        Assert.True(player.GetComponent<NavMeshAgent>().enabled && player.GetComponent<CapsuleCollider>().enabled && Gun.enabled);
        Assert.Equal("100", Play.Shown("Health"));
    }

    [Fact]
    public void HealthAndArmourTextsShowTheirStat()
    {
        Play.Load("arena");
        // Both texts read "100" once the load finishes.
        Assert.Equal("100", Play.Player.transform.Find("HealthText").GetComponent<Text>().text);
        Assert.Equal("100", Play.Player.transform.Find("ArmourText").GetComponent<Text>().text);
    }
}
