/*
 * Drags a slingshot body and launches it. Mouse down makes R kinematic, and Update pins it to the
 * cursor within PullDistance of Sling. Mouse up returns it to physics, and after releaseTime the
 * spring joint and this script are disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Throw : MonoBehaviour
{
    public bool isPressed = false;
    public float releaseTime = 0.15f;
    public float PullDistance = 4;
    
    public Rigidbody2D R;
    public Rigidbody2D Sling;
    
    public SpringJoint2D S;

    void OnMouseDown()
    {
        Debug.Log("Mouse Down");
        isPressed = true;
        // Kinematic so gravity and the spring don't fight the position writes.
        R.isKinematic = true;
    }
    
    

    void OnMouseUp()
    {
        Debug.Log("Mouse Released");
        isPressed = false;
        R.isKinematic = false;

        StartCoroutine(Release());
        
        
    }

    IEnumerator Release()
    {
        yield return new WaitForSeconds(releaseTime);

        GetComponent<SpringJoint2D>().enabled = false;
        this.enabled = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if(isPressed)
        {
            Vector2 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            
            if (Vector3.Distance(MousePos, Sling.position) > PullDistance)
            {
                // E.g. Sling at (0,0) and cursor at (6,8): distance 10 exceeds 4, so R sits at
                // (2.4,3.2).
                R.position =Sling.position + (MousePos - Sling.position).normalized * PullDistance;
            }
            else
            {
                R.position = MousePos;
            }
        }
        
        
    }
}
