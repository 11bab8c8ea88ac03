using UnityEngine;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour
{
    public bool gearCollected;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NextLevel()
    {

        Debug.Log("loading scene");
        //loads the title scene:
        if (SceneManager.GetActiveScene().name == "Elevator2")
        {
            SceneManager.LoadScene(0);
        }
        else if (SceneManager.GetActiveScene().name != "LevelFinal")
        {

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    /// <summary>
    /// Static copy of NextLevel for callers without a GameController reference.
    /// </summary>
    public static void NextLevelElevator()
    {

        Debug.Log("loading scene"+ SceneManager.GetActiveScene().name);
        //loads the title scene:
        if (SceneManager.GetActiveScene().name== "Elevator2")
        {
            SceneManager.LoadScene(0);
        }
        else if (SceneManager.GetActiveScene().name != "LevelFinal")
        {
            
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
