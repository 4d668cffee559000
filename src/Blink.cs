/*
 * Blinks the sprite on two countdowns: when the ten-second timer expires Pig1 shows, a one-second
 * timer runs, then Pig2 returns and both timers reset.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    public float timeLeft = 10;
    public float timeLeft2 = 1;
    
    public Sprite Pig1;
    public Sprite Pig2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        timeLeft -= Time.deltaTime;
        
        
        
        if(timeLeft < 0)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Pig1;
            
            
            // Runs only while the first timer is negative, so this times how long Pig1 stays up.
            timeLeft2 -= Time.deltaTime;
            
            if(timeLeft2 < 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Pig2;
                timeLeft2 = 1;
                timeLeft = 10;
            }
        }
    }
}
