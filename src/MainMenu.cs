/*
 * Loads scene "15" to start play, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("15");
    }
    public void QuitGame()
    {
        Application.Quit();
    }

}
