/*
 * When the left mouse button is pressed, fires the projectile matching the current mask. It spawns
 * at this transform and moves at a fixed speed.
 */
using UnityEngine;
using UnityEngine.InputSystem.Interactions;

public class Shooter : MonoBehaviour
{
    public static Shooter activeInstance;

    [SerializeField] public GameObject[] projectiles;
    [HideInInspector] public static int chosenProjectile = -1;
    [SerializeField] private AudioClip shootSound;
    private SFXManager sfxManager;

    // Start is called before the first frame update
    void Start()
    {
        activeInstance = this;
        sfxManager = GameObject.Find("Main Camera").GetComponent<SFXManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
            Shoot();
    }

    public void Shoot()
    {
        // The value -1 is the no-mask mode, and the length check skips mask modes past the end of
        // the projectile array.
        if (chosenProjectile >= projectiles.Length || chosenProjectile == -1)
            return;

        sfxManager.playSoundEffect(shootSound);
        Rigidbody clone;
        clone = Instantiate(projectiles[chosenProjectile].GetComponent<Rigidbody>(), transform.position, transform.rotation);
        // Cloning the Rigidbody copies its whole GameObject. The clone then moves at 10 units per
        // second along this object's forward axis.
        clone.linearVelocity = transform.TransformDirection(Vector3.forward * 10);
    }
}
