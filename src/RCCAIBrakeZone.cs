using UnityEngine;

/// <summary>
/// Defines braking speed and zone for AI.
/// </summary>
public class RCCAIBrakeZone : MonoBehaviour {

    // Target speed and brake zones.
    public float targetSpeed = 50f;

}
