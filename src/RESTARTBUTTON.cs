using UnityEngine;
using UnityEngine.SceneManagement;

public class RESTARTBUTTON : MonoBehaviour
{
    public string levelname;

    // Update is called once per frame
    private void Update()
    {
        // Reloading by name only works if levelname matches a scene added to the build settings.
        if(Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(levelname);
        }
    }
}
