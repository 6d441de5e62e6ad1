using UnityEngine;

/// <summary>
/// A point of a patrol or escort route. A route is the waypoints under one parent, in order.
/// </summary>
public class AutoWayPoint : MonoBehaviour
{
}
