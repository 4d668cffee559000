using UnityEngine;

public class Trail : MonoBehaviour
{
    private bool trailActiveBool = true;
    public GameObject trailRendererObject;
    private Vector3 trailVectorPosition;
    
    void OnCollisionEnter2D(Collision2D colInfo)
    {
        // Any collision, even before launch, freezes the trail update for good.
        trailActiveBool = false;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        trailVectorPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
       if (trailActiveBool == true)
       {
           // Keeps the trail pinned to the bird's start position until the first collision.
           trailRendererObject.transform.position = trailVectorPosition;
       }
        
    }
}
