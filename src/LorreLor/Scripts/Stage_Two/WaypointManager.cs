/*
 * Holds the waypoint transforms that idle bots pick from at random.
 */
using UnityEngine;

public class WaypointManager : MonoBehaviour
{
    public Transform[] waypoints;
}
