/*
 * Shows or hides a pause panel and freezes game time while it is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] GameObject pauseMenu;
    private void OnPause()
    {
        if (pauseMenu.activeInHierarchy)
        {
            Time.timeScale = 1f;
            pauseMenu.SetActive(false);
        }
        else
        {
            // A timeScale of 0 stops physics steps and scaled waits such as WaitForSeconds.
            Time.timeScale = 0f;
            pauseMenu.SetActive(true);
        }
    }
    public void returnMainMenu()
    {
        // timeScale is global and stays set across scene loads, so it is restored before leaving.
        Time.timeScale = 1f;
        SceneManager.LoadScene("TitleScreen");
    }
}
