/*
 * Loads a stage with seed 1 through Play, places the player and a bot, steps frames and checks the
 * bot's moves, shots, reloads, respawn and choice of destination, each for both the arena and
 * stage two. Bot scripts are reached through dynamic, since their types differ by stage.
 * GetComponent<MonoBehaviour> gives the first one Stages.Entity added: the health script on a bot,
 * the controller on the player, and the shooting script on a bot's Gun child.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BotTests
{
    static Vector3[] Positions(Transform[] points) => points.Select(point => point.position).ToArray();

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-two")]
    public void BotClosesOnTheNearestEntityShootsItAndReloadsAnEmptyMagazine(string stage)
    {
        Play.Load(stage, 1);
        GameObject bot = Play.Bots[0];
        dynamic player = Play.Player.GetComponent<MonoBehaviour>();
        dynamic gun = bot.transform.Find("Gun").GetComponent<MonoBehaviour>();
        Play.Player.transform.position = Vector3.zero;
        bot.transform.position = new Vector3(0, 0, 10);
        // An entity farther off, and last among those the bot sees.
        Object.Instantiate(new GameObject("Far", typeof(CapsuleCollider)) { layer = Stages.EntityLayer }, new Vector3(0, 0, 40), Quaternion.identity);
        Play.Frames(60);
        Assert.True(player.playerCurrentHealth < 100);
        Assert.InRange(bot.transform.position.z, 5f, 7f);
        Play.Frames(40);
        Assert.InRange(bot.transform.position.magnitude, 1f, 3.9f);
        Assert.True(gun.botCurrentMagAmmo < 10);
        int total = gun.botCurrentTotalAmmo;
        // An empty magazine refills to 10 from the reserve within one frame. Below, a reserve of 4
        // refills only 4 and leaves 0.
        gun.botCurrentMagAmmo = 0;
        Play.Frames(1);
        Assert.Equal(10, (int)gun.botCurrentMagAmmo);
        Assert.Equal(total - 10, (int)gun.botCurrentTotalAmmo);
        gun.botCurrentMagAmmo = 0;
        gun.botCurrentTotalAmmo = 4;
        Play.Frames(1);
        Assert.Equal(4, (int)gun.botCurrentMagAmmo);
        Assert.Equal(0, (int)gun.botCurrentTotalAmmo);
    }

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-two")]
    public void KilledBotReturnsAtASpawnPointWithFullHealth(string stage)
    {
        Play.Load(stage, 1);
        GameObject bot = Play.Bots[0];
        dynamic health = bot.GetComponent<MonoBehaviour>();
        bot.transform.position = Vector3.zero;
        // 100 damage from full health kills the bot. Two frames later it must be back at a corner,
        // with health, collider and agent restored.
        health.TakeDamage(100, Vector3.zero);
        Play.Frames(2);
        Assert.True(Play.AtCorner(bot));
        Assert.Equal(100, (int)health.botCurrentHealth);
        Assert.True(bot.GetComponent<CapsuleCollider>().enabled && bot.GetComponent<NavMeshAgent>().enabled);
    }

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-two")]
    public void BotAloneGoesForHealthWhenLowThenAmmoWhenLowElseMusicOrAWaypoint(string stage)
    {
        Play.Load(stage, 1);
        // The player is moved 500 units out on x and z, far from the bot.
        Play.Player.transform.position = new Vector3(500, 0, 500);
        GameObject bot = Play.Bots[0];
        dynamic path = bot.GetComponent(stage == "arena" ? typeof(BotPathfinding) : typeof(StageTwoBotPathfinding));
        NavMeshAgent agent = bot.GetComponent<NavMeshAgent>();
        // A new destination once the bot stands at the last one.
        void Arrive()
        {
            bot.transform.position = agent.destination;
            path.PassiveState();
        }
        path.botLifeStats.botCurrentHealth = 40;
        path.shoot.botCurrentTotalAmmo = 20;
        Arrive();
        Assert.Contains(agent.destination, Positions(path.healthList.spawnPoints));
        // Restoring health before arrival must leave the health destination in place.
        path.botLifeStats.botCurrentHealth = 100;
        path.PassiveState();
        Assert.Contains(agent.destination, Positions(path.healthList.spawnPoints));
        Arrive();
        Assert.Contains(agent.destination, Positions(path.ammoList.spawnPoints));
        // With ammo at 50 and full health, all twenty choices must be music spawns or waypoints
        // and include a waypoint. They include music only in the arena, whose spawning system
        // alone has music spawns.
        path.shoot.botCurrentTotalAmmo = 50;
        Vector3[] music = stage == "arena" ? Positions(path.musicList.spawnPoints) : new Vector3[0];
        Vector3[] waypoints = Positions(path.waypointList.waypoints);
        var chosen = Enumerable.Range(0, 20).Select(i =>
        {
            Arrive();
            return agent.destination;
        }).ToList();
        Assert.All(chosen, destination => Assert.Contains(destination, music.Concat(waypoints)));
        Assert.Contains(chosen, destination => waypoints.Contains(destination));
        Assert.Equal(music.Length > 0, chosen.Any(destination => music.Contains(destination)));
    }
}
