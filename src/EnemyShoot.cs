using UnityEngine;

/// <summary>
/// An enemy's target, which GamePlayController clears and sets again.
/// </summary>
public class EnemyShoot : MonoBehaviour
{
    public Transform getPlayer;
}
