/*
 * Pigs lose health to impact speed, and a static count of living pigs reveals the Win banner when
 * the last one dies.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public float HP = 20;
    public GameObject Win;
    public GameObject DeathEffect;
    
    public static int AlivePigs;
    
    void OnCollisionEnter2D(Collision2D colInfo)
    {
        // E.g. a hit at 12 units/s drops 20 HP to 8.
        HP -= colInfo.relativeVelocity.magnitude;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        AlivePigs++;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(HP <= 0)
        {
            AlivePigs--;
            if(AlivePigs <= 0)
            {
                Win.GetComponent<SpriteRenderer>().enabled = true;
                
                Debug.Log("Slm");
            }
            
            Instantiate(DeathEffect, transform.position, Quaternion.identity);
            
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        // Pigs already counted down in Update have HP at or below zero, so this skips them.
        if (HP > 0)
        {
            AlivePigs--;
        }
    }
}
