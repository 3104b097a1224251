/*
 * Checks health and ammo pickups on each stage: how much they add, when they are left untouched,
 * that only the player takes them, and how long they stay disabled. StepOn is the shared driver.
 * It puts a walker on the pickup for one frame and then moves it away for one frame, so each call
 * is one pickup and two frames.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    static void StepOn(GameObject pickup, GameObject entity = null)
    {
        // When no entity is passed, the player walks.
        Transform walker = (entity ?? Play.Player).transform;
        walker.position = pickup.transform.position - Vector3.up * 0.5f;
        Play.Frames(1);
        // Moving to the origin ends the contact, so the next StepOn on another pickup starts
        // clean.
        walker.position = Vector3.zero;
        Play.Frames(1);
    }

    [Fact]
    public void StageOneHealthPickupHealsSinksReturnsAfterTenSecondsAndSpins()
    {
        Play.Load("stage-one");
        StageOnePlayerController player = Play.Player.GetComponent<StageOnePlayerController>();
        // From 50, one health pickup adds 25, giving 75.
        player.playerCurrentHealth = 50;
        GameObject pickup = Play.Tagged("HealthPickup")[0];
        Vector3 home = pickup.transform.position;
        Quaternion spin = pickup.transform.rotation;
        StepOn(pickup);
        Assert.Equal(75, player.playerCurrentHealth);
        Assert.False(pickup.GetComponent<CapsuleCollider>().enabled);
        // Two frames after being taken, the pickup sits 3 units below its home.
        Play.Near(home - Vector3.up * 3, pickup.transform.position);
        // After 2 + 497 frames the collider is still off. Two frames later it is on, the pickup is
        // back at home, and its rotation has changed from the start.
        Play.Frames(497);
        Assert.False(pickup.GetComponent<CapsuleCollider>().enabled);
        Play.Frames(2);
        Assert.True(pickup.GetComponent<CapsuleCollider>().enabled);
        Play.Near(home, pickup.transform.position);
        Assert.NotEqual(spin, pickup.transform.rotation);
    }

    [Theory]
    [InlineData("arena")]
    [InlineData("stage-one")]
    [InlineData("stage-two")]
    public void PickupsAddBelowTopUpAboveAndAreLeftWhenFull(string stage)
    {
        Play.Load(stage);
        // Members are resolved at run time on the first MonoBehaviour found, so one test body
        // serves all three stages.
        dynamic player = Play.Player.GetComponent<MonoBehaviour>();
        dynamic gun = Play.Player.transform.Find("ShootingPoint").GetComponent<MonoBehaviour>();
        GameObject[] health = Play.Tagged("HealthPickup"), ammo = Play.Tagged("AmmoPickup");
        // At 100, both pickups are left: the values stay 100 and the colliders stay enabled.
        player.playerCurrentHealth = 100;
        gun.playerCurrentTotalAmmo = 100;
        StepOn(health[0]);
        StepOn(ammo[0]);
        Assert.Equal(100, (int)player.playerCurrentHealth);
        Assert.Equal(100, (int)gun.playerCurrentTotalAmmo);
        Assert.True(health[0].GetComponent<CapsuleCollider>().enabled && ammo[0].GetComponent<CapsuleCollider>().enabled);

        player.playerCurrentHealth = 50;
        gun.playerCurrentTotalAmmo = 50;
        // Anything else that walks in, a bot say, leaves the pickups to the player.
        GameObject other = Object.Instantiate(new GameObject("Other", typeof(CapsuleCollider)));
        StepOn(health[0], other);
        StepOn(ammo[0], other);
        Object.Destroy(other);
        Assert.Equal(50, (int)player.playerCurrentHealth);
        Assert.Equal(50, (int)gun.playerCurrentTotalAmmo);
        Assert.True(health[0].GetComponent<CapsuleCollider>().enabled && ammo[0].GetComponent<CapsuleCollider>().enabled);
        // From 50, health goes up by 25 to 75 and ammo by 10 to 60.
        StepOn(health[0]);
        StepOn(ammo[0]);
        Assert.Equal(75, (int)player.playerCurrentHealth);
        Assert.Equal(60, (int)gun.playerCurrentTotalAmmo);

        // 76 + 25 and 91 + 10 would both pass 100, so each value stops at 100. The pickups are
        // still taken, as ammo[1]'s disabled collider shows.
        player.playerCurrentHealth = 76;
        gun.playerCurrentTotalAmmo = 91;
        StepOn(health[1]);
        StepOn(ammo[1]);
        Assert.Equal(100, (int)player.playerCurrentHealth);
        Assert.Equal(100, (int)gun.playerCurrentTotalAmmo);
        // ammo[1] was taken two frames ago, so it is off after 399 frames and back on by frame
        // 401.
        Play.Frames(397);
        Assert.False(ammo[1].GetComponent<CapsuleCollider>().enabled);
        Play.Frames(2);
        Assert.True(ammo[1].GetComponent<CapsuleCollider>().enabled);
    }
}
