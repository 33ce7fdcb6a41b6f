using UnityEngine;
using UnityEngine.SceneManagement;

//Class checks when player has crossed the goal (Meant to simulate a highway exit) and loads in the next level
//Levels are based on times
public class Goal : MonoBehaviour
{
    private MainControl mcScript; //Refrence to script

    // Start is called before the first frame update
    void Start()
    {
        mcScript = GameObject.Find("Main Camera").GetComponent<MainControl>(); //Sets refrence to script once
    }

    /// <summary>
    /// Each band is 180 s wide and picks build index 5 to 9. Exactly 180 s still loads scene 5, and
    /// anything above 720 s loads 9. mcTime includes cone penalties, so a 170 s run with two bumps
    /// becomes 190 s and loads scene 6.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        if(other.gameObject.name == "ThirdPersonController") //If player has reached goal
        {
            //Loads in the correct scene depending on their time
            if(mcScript.mcTime <= 180f)
            {
                SceneManager.LoadScene(5);
            }
            else if(mcScript.mcTime > 180f && mcScript.mcTime <= 360f)
            {
                SceneManager.LoadScene(6);
            }
            else if(mcScript.mcTime > 360f && mcScript.mcTime <= 540f)
            {
                SceneManager.LoadScene(7);
            }
            else if(mcScript.mcTime > 540f && mcScript.mcTime <= 720f)
            {
                SceneManager.LoadScene(8);
            }
            else if(mcScript.mcTime > 720f)
            {
                SceneManager.LoadScene(9);
            }
        }
    }
}
