using UnityEngine;

public class MouseCursor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
    }
    
    void FixedUpdate()
    {
        
        var mousePos = Input.mousePosition;
        // The z value is the depth from the camera that ScreenToWorldPoint needs to place the
        // cursor in front of it.
        mousePos.z = 10; // select distance = 10 units from the camera
        Vector2 position = Camera.main.ScreenToWorldPoint(mousePos);
        transform.position = position;
        
    }
}
