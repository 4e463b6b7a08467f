/*
 * A spinning pickup that trades masks with the player. The player's current mask is then shown on
 * the pickup, and the pickup's former mask goes to the player.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public int currentMask;
    [HideInInspector] public bool readyToPickUp = true;
    [SerializeField] public GameObject[] masks;
    [SerializeField] private AudioClip pickupSound;
    private SFXManager sfxManager;
    // Start is called before the first frame update
    void Start()
    {
        SetMask(currentMask, true);
        sfxManager = GameObject.Find("Main Camera").GetComponent<SFXManager>();
    }

    // Update is called once per frame
    void Update()
    {
        RotateMe();       
    }

    public void SetMask(int _mask, bool pickupOnly = false)
    {
        // This is cleared after a trade and set again by Player.OnTriggerExit, so each visit swaps
        // once.
        if (!readyToPickUp)
            return;

        foreach(GameObject currMask in masks)
        {
            currMask.SetActive(false);
        }

        if(_mask != -1)
        masks[_mask].SetActive(true);

        if (!pickupOnly)
        {
            // This reads currentMask before it is overwritten below. For example, a player wearing
            // 1 who enters a pickup holding 3 gets 3, and the pickup then shows 1.
            Player.ChangeMaskMode(currentMask);
            sfxManager.playSoundEffect(pickupSound);
            readyToPickUp = false;
        }

        currentMask = _mask;
    }

    public void RotateMe()
    {
        float rotateSpeed = 50f;
        transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime, 0));
    }
}
