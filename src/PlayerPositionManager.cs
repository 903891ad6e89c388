using UnityEngine;

/// <summary>
/// Holds the 0-based level being played, set before the level scene loads.
/// </summary>
public class PlayerPositionManager : MonoBehaviour
{
    public static int currentLevel;
}
