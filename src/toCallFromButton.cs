/*
 * Handles the game-over buttons. menu destroys the player and loads the Menu scene. RiprovaBoss
 * replays the Close animation from its start, hides the game-over panel and refills health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class toCallFromButton : MonoBehaviour
{
    public GameObject Player;
    public PlayerHealth PH;
    public Animator GOImage;
    public GameObject GameOver;
    public void menu()
    {
        Destroy(Player);
        SceneManager.LoadScene("Menu");
    }

    public void RiprovaBoss()
    {
        GOImage.Play("Close", -1, 0f);
        GameOver.SetActive(false);
        PH.restoreAll();
    }
}
