using UnityEngine;

/// <summary>
/// The map, which follows playerTransform.
/// </summary>
public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
