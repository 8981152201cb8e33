/*
 * Moves the camera 3 units right of and 2 above the target, keeping its own depth.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public void follow(Transform target)
    {
        transform.position = new Vector3(target.position.x + 3f, target.position.y + 2f, transform.position.z);
    }
}
