/*
 * Stops the particle system on its first child when onPositionReached is called.
 */
using UnityEngine;

public class bulletPhysics : MonoBehaviour
{
    public void onPositionReached()
    {
        gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
    }
}
