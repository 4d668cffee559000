using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckWin : MonoBehaviour
{
    public KeyCode Restart = KeyCode.R;
    public AudioSource CompleteSource;

    void Update()
    {
        // The win banner's renderer being enabled is the win signal. Play() restarts the clip
        // every frame while it stays enabled.
        if (GetComponent<SpriteRenderer>().enabled)
        {
            CompleteSource.Play();
            if (Input.GetKeyDown(Restart))
            {
                SceneManager.LoadScene("lvl1");
            }
        }
    }
    
}
