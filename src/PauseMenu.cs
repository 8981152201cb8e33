/*
 * Handles the pause-menu buttons. Resume hides the menu and restarts time, LoadMenu restarts time
 * before loading the Menu scene, and QuitMenu closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GiocoPausa = false;

    public GameObject pausemenuUI;

    public void Resume()
    {
        pausemenuUI.SetActive(false);
        Time.timeScale = 1f;
        GiocoPausa = false;
    }

    public void LoadMenu()
    {
        // Time scale is global and stays the same across scene loads, so it is reset here first.
        Time.timeScale = 1f;
        GiocoPausa = false;
        SceneManager.LoadScene("Menu");
    }

    public void QuitMenu()
    {
        Debug.Log("Chiudi il gioco");
        Application.Quit();
    }
}
