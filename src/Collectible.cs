/*
 * Counts a collected item when the player enters its trigger, then removes it. Crystals and the
 * treasure also play a clip through the camera's SFXManager. Counts go into GameUI's static
 * counters, which GameUI shows every frame and zeroes when the scene starts.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    private enum collectableType { CRYSTAL, APPLE, PEAR, TREASURE }
    [SerializeField] private collectableType type;
    [SerializeField] private AudioClip crystalSound; 
    [SerializeField] private AudioClip treasureSound;
    private GameUI gameUI;
    private SFXManager sfxManager;
    // Start is called before the first frame update
    void Start()
    {
        // Both lookups go by object name, so the scene needs objects named exactly GameUI and Main
        // Camera carrying these components.
        gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        sfxManager = GameObject.Find("Main Camera").GetComponent<SFXManager>();

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            switch (type)
            {
                case collectableType.CRYSTAL: GameUI.CrystalCount += 1; sfxManager.playSoundEffect(crystalSound); Destroy(this.gameObject); break;
                case collectableType.APPLE: GameUI.AppleCount += 1; Destroy(this.gameObject); break;
                case collectableType.PEAR: GameUI.PearCount += 1; Destroy(this.gameObject); break;
                // The treasure is not destroyed; it ends the level by showing the win menu and
                // freeing the cursor.
                case collectableType.TREASURE: sfxManager.playSoundEffect(treasureSound); gameUI.winMenu.SetActive(true); SetCursorState(false); break;
                default: break;
            }
        }
    }

    private void SetCursorState(bool newState)
    {
        Cursor.lockState = newState ? CursorLockMode.Locked : CursorLockMode.None;
    }
}
