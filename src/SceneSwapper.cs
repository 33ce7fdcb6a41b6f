using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwapper : MonoBehaviour
{
    public int sceneCount;
    // Update is called once per frame
    void Update()
    {
        // "Start" must exist in the Input Manager or this throws.
        if (Input.GetButtonDown("Start"))
        {
            // sceneCount is a build index, loaded singly so the current scene unloads.
            SceneManager.LoadScene(sceneCount);
        }
    }
}
