/*
 * Holds one public flag, canShoot, and has no behaviour.
 */
using UnityEngine;

public class teleportinoShooting : MonoBehaviour
{
    public bool canShoot;
}
