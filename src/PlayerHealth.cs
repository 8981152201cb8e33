/*
 * Keeps a health count from 0 to 4. Increasing stops at 4, restoreAll refills it to 4, and
 * decreasing when it is already 0 loads the GameOver scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    [Range(0,4)] private int healthIteration = 4;

    // Funzione incremento della vita
    public void increaseHealth()
    {
        if (healthIteration < 4)
        {
            healthIteration++;
        }
    }

    // Funzione di decremento
    public void decreaseHealth()
    {
        if (healthIteration > 0)
        {
            healthIteration--;
        }
        else
        {
            SceneManager.LoadScene("GameOver");
        }
    }

    public void restoreAll()
    {
        healthIteration = 4;
    }
}
