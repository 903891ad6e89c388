using UnityEngine;

/// <summary>
/// Marks the player object that enemies take as their target.
/// </summary>
public class GetPlayer : MonoBehaviour
{
}
