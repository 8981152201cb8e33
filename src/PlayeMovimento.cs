/*
 * Turns the input axes into controller moves and stores the horizontal axis on Player_Moment.
 */
using UnityEngine;

public class PlayeMovimento : MonoBehaviour
{
    public CharacterController2D controller;

    public void Muoviti()
    {
        gameObject.GetComponent<Player_Moment>().direction = Input.GetAxisRaw("Horizontal");
        float verticalMove = Input.GetAxis("Vertical");
        // Example: direction 1, runSpeed 40 and a 0.02 s fixed step give a move of 0.8.
        controller.Move((gameObject.GetComponent<Player_Moment>().direction) * gameObject.GetComponent<Player_Moment>().runSpeed * Time.fixedDeltaTime, false, false);
        // On stairs only, a second call lets the vertical value win.
        if (controller.goingOnStairs)
            controller.Move(verticalMove, false, false);
    }
}
