/*
 * Holds the player's run speed and direction, and clears the animator's IsJumping flag on landing.
 */
using UnityEngine;

public class Player_Moment : MonoBehaviour
{
    public CharacterController2D controller;
    public Animator anim;
    public float runSpeed = 40f;
    internal float direction;

    public void onLanding()
    {
        anim.SetBool("IsJumping", false);
    }
}
