/*
 * Holds the player's mask state in statics and applies mask changes. Start publishes this instance
 * as defaultInstance and clears the mask. ChangeMaskMode needs that instance; it also picks the
 * shooter's projectile and moves the player to a physics layer. Entering a pickup trigger hands
 * over the current mask, and leaving it re-arms the pickup.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player defaultInstance;
    public static int maskMode = -1;

    // Mask values for ChangeMaskMode(): 0 Fire, 1 Ice, 2 Water, 3 Air, -1 None

    // Start is called before the first frame update
    void Start()
    {
        defaultInstance = this;

        InitializePlayer();
    }

    public void InitializePlayer()
    {
        ChangeMaskMode(-1);
    }

    // Update is called once per frame
    void Update()
    {
        TestStuff();
    }

    public void TestStuff()
    {

    }

    public static void ChangeMaskMode(int _maskMode)
    {
        maskMode = _maskMode;

        Shooter.chosenProjectile = _maskMode;

        if (_maskMode == 0)
        {
            // The fire mask uses layer 8 and every other mode uses layer 6. A foreach over a
            // Transform visits only direct children, so deeper objects keep their layer.
            defaultInstance.gameObject.layer = 8;
            foreach (Transform child in defaultInstance.gameObject.transform)
            {
                child.gameObject.layer = 8;
            }
        }
        else
        {
            defaultInstance.gameObject.layer = 6;
            foreach (Transform child in defaultInstance.gameObject.transform)
            {
                child.gameObject.layer = 6;
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.GetComponentInParent<Pickup>() != null) //Pickup Area
        {      
            other.gameObject.GetComponentInParent<Pickup>().SetMask(maskMode);            
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponentInParent<Pickup>() != null) //Pickup Area
        {
            other.gameObject.GetComponentInParent<Pickup>().readyToPickUp = true;
        }
    }
}
