using UnityEngine;

//Class contains code to keep track on if car has bumped into a cone (Meant to simulate cone bumps on highways)
public class Cones : MonoBehaviour
{
    public AudioSource coneHonk; //Sound effect when player has touched the cone
    private bool collided; //Checks if player has touched the cone
    private MainControl mcScript; //Refrence to script

    // Start is called before the first frame update
    void Start()
    {
        collided = false; //Player hasn't collided with cone yet
        mcScript = GameObject.Find("Main Camera").GetComponent<MainControl>(); //Sets refrence to script once
    }

    /// <summary>
    /// The collided flag makes each cone count once, so later hits add no further penalty or honk.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (!collided) //If player hasn't touched the cone yet
        {
            // Only an object named exactly "ThirdPersonController" counts as the player.
            if(coll.gameObject.name == "ThirdPersonController")
            {
                collided = true; //Player has collided with cone
                mcScript.coneBump(); //Uses code in MainControl to add a time penalty and shake the camera
                coneHonk.Play(); //Sound of the player touching the cone
            }
            
        }
    }
}
