/*
 * Returns to the scene named Titlescreen, which must be in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{


    public void RestartGame()
    {
        SceneManager.LoadScene("Titlescreen");
    }
}
