/*
 * Handles the main menu buttons: toggling the credits panel, loading the level scene and quitting.
 * It frees the cursor on start so the buttons can be clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject creditsPanel;

    // Start is called before the first frame update
    void Start()
    {
        creditsPanel.SetActive(false);
        SetCursorState(false);
    }

    public void onCreditsPressed()
    {
        // Each press flips the panel between shown and hidden.
        if (!creditsPanel.activeInHierarchy)
        {
            creditsPanel.SetActive(true);
        }
        else
        {
            creditsPanel.SetActive(false);
        }     
    }

    public void onPlayPressed()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void onQuitPressed()
    {
        Application.Quit();
    }

    private void SetCursorState(bool newState)
    {
        Cursor.lockState = newState ? CursorLockMode.Locked : CursorLockMode.None;
    }
}
