/*
 * Makes an element hazard kill the player unless the matching mask is worn, and lets projectiles
 * of the opposing element clear or change it. Solid collisions and trigger contacts from the
 * player both lead to ReturnPlayerToCheckpoint. That starts a coroutine which hides the player,
 * plays a death clip, waits 1.5 seconds and reloads the level scene. obstacleType uses Player's
 * mask numbers (0 fire, 1 ice, 2 water), with -10 for a fall that no mask prevents.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class obstacle : MonoBehaviour
{
    public int obstacleType;

    public bool waterIceCombo;
    public GameObject waterObject;
    public GameObject iceObject;

    private SFXManager sfx;
    [SerializeField] private AudioClip burningDeath;
    [SerializeField] private AudioClip drowningDeath;
    [SerializeField] private AudioClip fallingDeath;

    public Transform checkPoint;

    // Start is called before the first frame update
    void Start()
    {
        sfx = GameObject.Find("Main Camera").GetComponent<SFXManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs on this obstacle rather than on the player, so it keeps going after the player object
    /// is deactivated. Types 0 and 1 play the burning clip, 2 the drowning clip and -10 the falling
    /// clip. Any other value, such as the default -100, plays none.
    /// </summary>
    private IEnumerator PlayerDied(int type = -100)
    {
        Player.defaultInstance.gameObject.SetActive(false);

        if(type == 0 || type == 1)
        {
            sfx.playSoundEffect(burningDeath);
        }
        else if(type == 2) 
        {
            sfx.playSoundEffect(drowningDeath);
        }
        else if(type == -10) 
        {
            sfx.playSoundEffect(fallingDeath);
        }
        
        // WaitForSeconds uses scaled time, so the reload waits while the game is paused.
        yield return new WaitForSeconds(1.5f);              

        Debug.Log("Finished Coroutine at timestamp : " + Time.time);

        // Reloading resets the level, including GameUI's counters and the player's mask.
        SceneManager.LoadScene("GameScene");
    }

    public void ReturnPlayerToCheckpoint(int type = -100)
    {
        StartCoroutine(PlayerDied(type));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.GetComponentInParent<Player>() != null) //Player Collision
        {
            if(obstacleType == 2 && Player.maskMode != 2) 
            {
                ReturnPlayerToCheckpoint(2);
            }

            if(obstacleType == 1 && Player.maskMode != 1)
            {
                ReturnPlayerToCheckpoint(1);
            }

            if (obstacleType == 0 && Player.maskMode != 0)
            {
                ReturnPlayerToCheckpoint(0);
            }

            if(obstacleType == -10)
            {
                ReturnPlayerToCheckpoint(-10);
            }
        }

        if(collision.gameObject.GetComponent<Projectile>() != null) //Projectile Collision
        {
            Projectile hitProjectile = collision.gameObject.GetComponent<Projectile>();

           // For example, a water projectile (2) hitting a fire obstacle (0) removes the obstacle.
           if(obstacleType == 0 && hitProjectile.type == 2) //Fire obstacle, water hit
            {
                gameObject.SetActive(false);
            }

            if (obstacleType == 1 && hitProjectile.type == 0) //Ice obstacle, fire hit
            {
                // With waterIceCombo set, melting swaps the ice object for the water object, and
                // an ice hit on the water below swaps them back.
                if (!waterIceCombo)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    waterObject.SetActive(true);
                    iceObject.SetActive(false);
                }
            }

            if (obstacleType == 2 && hitProjectile.type == 1 && waterIceCombo) //Water made Ice, ice hit
            {
                waterObject.SetActive(false);
                iceObject.SetActive(true);
            }

            // Every projectile reaching this branch is destroyed, whether or not it changed the
            // obstacle.
            Destroy(collision.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponentInParent<Player>() != null) //Player Collision
        {
            if (obstacleType == 2 && Player.maskMode != 2)
            {
                ReturnPlayerToCheckpoint(2);
            }

            if (obstacleType == 1 && Player.maskMode != 1)
            {
                ReturnPlayerToCheckpoint(1);
            }

            if (obstacleType == 0 && Player.maskMode != 0)
            {
                ReturnPlayerToCheckpoint(0);
            }

            if (obstacleType == -10)
            {
                ReturnPlayerToCheckpoint(-10);
            }
        }
    }
}
