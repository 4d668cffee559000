using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckWin : MonoBehaviour
{
    public KeyCode Restart = KeyCode.R;
    public AudioSource CompleteSource;

    void Update()
    {
        // The win banner's renderer being enabled is the win signal. The clip starts once: it is
        // not restarted while it plays.
        if (GetComponent<SpriteRenderer>().enabled)
        {
            if (!CompleteSource.isPlaying) CompleteSource.Play();
            if (Input.GetKeyDown(Restart))
            {
                SceneManager.LoadScene("lvl1");
            }
        }
    }
    
}
