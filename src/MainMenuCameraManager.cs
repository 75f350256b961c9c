/*
 * Enables this object's Camera at start and turns it back on every frame while the scene at build
 * index 0 is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuCameraManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Camera>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            GetComponent<Camera>().enabled = true;
        }
    }
}
