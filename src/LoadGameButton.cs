/*
 * Loads the scene at build index 1, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameButton : MonoBehaviour

{

    public void LoadScene()
    {
        SceneManager.LoadScene(1);
    }

}
