using UnityEngine;

/// <summary>
/// Utils keeps two of these in static fields; nothing calls a member of it yet.
/// </summary>
public class Timers : MonoBehaviour {
}
