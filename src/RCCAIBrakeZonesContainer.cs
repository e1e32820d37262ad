/*
 * Draws each listed brake zone in the editor as a translucent red box matching its BoxCollider,
 * placed through the zone's own transform.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Brake zones container.
/// </summary>
public class RCCAIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();

    private void OnDrawGizmos()
    {

        for (int i = 0; i < brakeZones.Count; i++)
        {

            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, .25f);
            // Each listed transform needs a BoxCollider.
            Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, size);

        }

    }

}
