/*
 * Drives the MusicManagerV2 track logic and its scrolling beat markers by stepping frames, then
 * reads tags, marker positions, gun fields and the manager's flags. Each test starts from
 * Play.Load and advances time only through Play.Frames, so every check is a count of whole frames.
 * Tracks are compared as three-flag arrays that Playing and Flags build in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicTests
{
    /// <summary>
    /// Looked up by tag on each access, so after any Play.Load it returns the manager in the scene
    /// that is loaded now.
    /// </summary>
    static MusicManagerV2 Music => GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManagerV2>();

    /// <summary>
    /// Expected flags when only the given track plays: Playing(2) gives {false, true, false}, and a
    /// number outside 1 to 3 gives all false.
    /// </summary>
    static bool[] Playing(int track) => new[] { track == 1, track == 2, track == 3 };

    /// <summary>
    /// Uses the same order as Playing, so Assert.Equal compares matching tracks.
    /// </summary>
    static bool[] Flags(MusicManagerV2 music) => new[] { music.musicOne, music.musicTwo, music.musicThree };

    [Fact]
    public void TrackOneBeatsSpawnAtItsBpmScrollHitTheWindowFadeAndGo()
    {
        Play.Load("arena");
        PlayerShooting gun = Play.Player.GetComponentInChildren<PlayerShooting>();
        // A known base damage and a cleared flag make every later 50 or true a result of the
        // game's own per-frame update, not of the starting state.
        gun.shotDamage = 25;
        gun.trueRefBool = false;
        // One marker is followed through the loop, and the set present now is the baseline for
        // counting spawns.
        GameObject beat = Play.Tagged("MusicOneBeat").Last();
        var seen = new HashSet<GameObject>(Play.Tagged("MusicOneBeat"));
        // Markers already on screen are excluded, so seen.Count - before counts only those that
        // appear during the 200 frames.
        int before = seen.Count;
        var xs = new List<float>();
        var damages = new List<(bool, int)>();
        float alpha = 1;
        for (int frame = 0; frame < 200; frame++)
        {
            // Position and alpha are sampled only while the marker exists, so xs and alpha end at
            // its last frame before removal.
            if (Play.Tagged("MusicOneBeat").Contains(beat))
            {
                xs.Add(beat.transform.localPosition.x);
                alpha = beat.GetComponent<Image>().drawnAlpha;
            }
            Play.Frames(1);
            seen.UnionWith(Play.Tagged("MusicOneBeat"));
            damages.Add((gun.trueRefBool, gun.shotDamage));
        }
        // Between 18 and 20 new track-one markers must spawn in 200 frames.
        Assert.InRange(seen.Count - before, 18, 20);
        // The marker starts at x = 600, passes within 5 of 400, and is last seen between 335 and
        // 340, so it moves toward smaller x and is gone before reaching 335.
        Assert.Equal(600, xs.First());
        Assert.Contains(xs, x => x > 395 && x < 405);
        Assert.InRange(xs.Last(), 335, 340);
        Assert.True(alpha < 0.5f);
        Assert.Contains((true, 50), damages);
        // On every frame the damage is 50 while the flag is true and 25 otherwise, and at least
        // one frame reaches 50.
        Assert.All(damages, damage => Assert.Equal(damage.Item1 ? 50 : 25, damage.Item2));

        GameObject[] onScreen = Play.Tagged("MusicOneBeat");
        // Holding "u" for one frame removes every marker that was on screen.
        Play.Frames(1, "u");
        Assert.Empty(Play.Tagged("MusicOneBeat").Intersect(onScreen));

        // Per the switch table below, argument 2 moves track one to track three, and within two
        // frames track-one markers are gone and track-three markers exist.
        Music.musicOneChange(2);
        Play.Frames(2);
        Assert.Empty(Play.Tagged("MusicOneBeat"));
        Assert.NotEmpty(Play.Tagged("MusicThreeBeat"));
    }

    [Fact]
    public void HitWindowIsFiveEitherSideOf400ForTrackOneAndTenForTrackThree()
    {
        Play.Load("stage-one");
        PlayerShooting gun = Play.Player.GetComponentInChildren<PlayerShooting>();
        // Each case spawns one marker at x and reads the flag after one frame: the track-one
        // prefab counts at 396 and 404 but not at 394 or 406, and the SongThreeBeat prefab at 391
        // and 409 but not at 389 or 411.
        foreach ((string path, float x, bool hit) in new[] {
            ("UI/Beat", 394f, false), ("UI/Beat", 396f, true), ("UI/Beat", 404f, true), ("UI/Beat", 406f, false),
            ("UI/SongThreeBeat", 389f, false), ("UI/SongThreeBeat", 391f, true), ("UI/SongThreeBeat", 409f, true), ("UI/SongThreeBeat", 411f, false) })
        {
            GameObject beat = Object.Instantiate((GameObject)Resources.Load(path, typeof(GameObject)));
            beat.transform.localPosition = new Vector3(x, 0, 0);
            Play.Frames(1);
            Assert.True(hit == gun.trueRefBool, $"{path} at {x}");
            // Destroyed before the next case, so only one marker can affect the flag at a time.
            Object.Destroy(beat);
        }
    }

    [Fact]
    public void MusicPickupSwitchesTheTrackFadesItInAndTrackTwoKeepsAimingSpeed()
    {
        Play.Load("arena");
        MusicManagerV2 music = Music;
        GameObject pickup = Play.Tagged("MusicPickup")[0];
        Transform player = Play.Player.transform;
        // Places the player half a unit below and 2 units behind the pickup, facing +z, so ten
        // frames of holding "w" carry the player into it.
        player.position = pickup.transform.position + new Vector3(0, -0.5f, -2);
        player.rotation = Quaternion.identity;
        Play.Frames(10, "w");
        Assert.False(music.musicOne);
        // Track one is off and exactly one of tracks two and three is on.
        Assert.True(music.musicTwo != music.musicThree);
        Assert.False(pickup.GetComponent<CapsuleCollider>().enabled);
        // Once taken, the pickup is moved to this fixed point.
        Play.Near(new Vector3(-20, -2.5f, 10), pickup.transform.position);
        Play.Frames(50);
        // After 50 frames the new track's volume is 1 and the other two are 0.
        Assert.Equal(new[] { 0f, music.musicTwo ? 1f : 0f, music.musicThree ? 1f : 0f }, new[] { music.audioOne.volume, music.audioTwo.volume, music.audioThree.volume });
        player.position = Vector3.zero;
        // The collider stays off through these 690 frames and is back on within the next 10.
        Play.Frames(690);
        Assert.False(pickup.GetComponent<CapsuleCollider>().enabled);
        Play.Frames(10);
        Assert.True(pickup.GetComponent<CapsuleCollider>().enabled);

        // Argument 2 moves track three to track two, so the movement check below always runs under
        // track two.
        if (music.musicThree)
            music.musicThreeChange(2);
        Play.Frames(50, "mouse 1", "w");
        // From the origin, 50 frames of "w" held while aiming must end at z = 7.5.
        Play.Near(new Vector3(0, 0, 7.5f), player.position);
    }

    [Fact]
    public void EachTrackSwitchesToOneOfTheOthersByTheRandomValue()
    {
        // Loads with no bots and a single frame.
        Play.Load("arena", 0, 1);
        MusicManagerV2 music = Music;
        // Each call clears the old flag and sets one other: from one, 1 gives two and 2 gives
        // three; from two, 1 gives one and 2 gives three; from three, 1 gives one and 2 gives two.
        music.musicOneChange(1);
        Assert.Equal(Playing(2), Flags(music));
        music.musicTwoChange(1);
        Assert.Equal(Playing(1), Flags(music));
        music.musicOneChange(2);
        Assert.Equal(Playing(3), Flags(music));
        music.musicThreeChange(1);
        Assert.Equal(Playing(1), Flags(music));
        music.musicOneChange(2);
        music.musicThreeChange(2);
        Assert.Equal(Playing(2), Flags(music));
        music.musicTwoChange(2);
        Assert.Equal(Playing(3), Flags(music));
    }
}
