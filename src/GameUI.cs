/*
 * Drives the in-level HUD and its pause and win menus. Pickup counts live in static fields, so
 * other scripts can add to them without a reference. Start zeroes the counts, hides both menus,
 * restores normal time and locks the cursor each time the scene loads. Update copies the counts
 * into the HUD and win-menu texts every frame. Escape toggles pause through Time.timeScale, and
 * the public button handlers close the pause menu, reload the level, go to the main menu or quit.
 */
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI appleCount;
    [SerializeField] private TextMeshProUGUI pearCount;
    [SerializeField] private TextMeshProUGUI crystalCount;

    [SerializeField] private TextMeshProUGUI winAppleCount;
    [SerializeField] private TextMeshProUGUI winPearCount;
    [SerializeField] private TextMeshProUGUI winCrystalCount;

    public GameObject winMenu;
    public GameObject pauseMenu;

    KeyCode pauseKey = KeyCode.Escape;
    /// <summary>
    /// These are static, so their values outlive a scene reload; Start sets them back to zero.
    /// </summary>
    public static int AppleCount;
    public static int CrystalCount;
    public static int PearCount;

    private StarterAssetsInputs inputs;
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject playerCamera;

    // Start is called before the first frame update
    void Start()
    {
        AppleCount = 0;
        CrystalCount = 0;
        PearCount = 0;
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<StarterAssetsInputs>();
        winMenu.SetActive(false);
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        SetCursorState(true);
    }

    // Update is called once per frame
    void Update()
    {
        appleCount.text = "x " + AppleCount.ToString();
        pearCount.text = "x " + PearCount.ToString();
        crystalCount.text = "x " + CrystalCount.ToString();

        winAppleCount.text = "x " + AppleCount.ToString();
        winPearCount.text = "x " + PearCount.ToString();
        // Only the win-menu crystal text shows a total, for example x 3 / 25.
        winCrystalCount.text = "x " + CrystalCount.ToString() + " / 25";

        if (Input.GetKeyDown(pauseKey))
        {
            // Pausing opens only when neither menu is shown. While paused, the key closes the pause
            // menu and resumes time; over the win menu it does nothing.
            if (!pauseMenu.activeInHierarchy && !winMenu.activeInHierarchy)
            {
                Time.timeScale = 0;
                pauseMenu.SetActive(true);
                SetCursorState(false);
            }
            else if (pauseMenu.activeInHierarchy)
            {
                pauseMenu.SetActive(false);
                Time.timeScale = 1;
                SetCursorState(true);
            }
        }
    }

    private void SetCursorState(bool newState)
    {
        Cursor.lockState = newState ? CursorLockMode.Locked : CursorLockMode.None;
    }

    public void onClosePressed()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void onMenuPressed()
    {
        // Time.timeScale is global and survives a scene load, so it is reset here in case the
        // pause menu was open. Retry instead relies on GameUI.Start setting it to 1 in the
        // reloaded scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void onRetryPressed()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void onQuitPressed()
    {
        Application.Quit();
    }
}
