using UnityEngine;

/// <summary>
/// The truck's wood load.
/// </summary>
public class Controller2 : MonoBehaviour {

    // The wood count that GameGUI adds to TOTALCOINS when the level is complete.
    public static int woodfall;

}
