using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int type;
    /// <summary>
    /// Lifetime in scaled seconds, counted down in Update.
    /// </summary>
    float ttl = 10;//10 Seconds Max
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ttl -= Time.deltaTime;
        if(ttl <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Obstacles destroy the projectile themselves after applying its effect, so only other
        // hits are handled here.
        if (collision.gameObject.GetComponentInParent<obstacle>() == null)
        {
            Destroy(gameObject);
        }
    }
}
