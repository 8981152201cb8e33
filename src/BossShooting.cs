/*
 * Holds one public flag, canShoot, and has no behaviour of its own.
 */
using UnityEngine;

public class BossShooting : MonoBehaviour
{
    public bool canShoot;
}
