/*
 * Shows or hides its own game object on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hearth : MonoBehaviour
{
    public void setActivation(bool state)
    {
        gameObject.SetActive(state);
    }
}
