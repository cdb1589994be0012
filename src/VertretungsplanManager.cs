using UnityEngine;

public class VertretungsplanManager : MonoBehaviour
{
    /// <summary>
    /// False when the Vertretungsplan has to be loaded again, e.g. after the class changed.
    /// </summary>
    public static bool vertretungsplanIsLoaded;
}
