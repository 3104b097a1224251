using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene and frame loop are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a stage as the example does and plays frames of held input.
static class Play
{
    // Past the start, where each health stat begins at 0 and the player and bots go through one death and respawn;
    // keeps the first of the bots spawned in the first frame, so that the others do not shoot the player.
    public static void Load(string stage, int bots = 0, int frames = 125)
    {
        Stages.Load(stage, 1);
        Frames(1);
        // With bots = 0 every bot is removed.
        foreach (GameObject bot in Bots.Skip(bots))
            Object.Destroy(bot);
        // Counts the first frame, so Load plays `frames` frames in all. With frames = 1 it stops
        // right after the bots are trimmed.
        Frames(frames - 1);
    }

    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // Keys are set again each frame, so a key not listed is released.
            Input.Hold(keys, 0);
            Host.Frame();
        }
    }

    /// <summary>
    /// Looked up on every call, so the object is found again after changes to the scene.
    /// </summary>
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    public static GameObject[] Bots => GameObject.FindGameObjectsWithTag("Bot");

    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static string Shown(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponentInChildren<Text>().text;

    /// <summary>
    /// The test passes only when the distance is strictly below the tolerance.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, was {actual}");

    // Within one frame of an agent's step.
    public static bool AtCorner(GameObject entity) => Stages.corners.Any(c => (c - entity.transform.position).magnitude < 0.1f);
}
