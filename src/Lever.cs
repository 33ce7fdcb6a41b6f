using UnityEngine;

//Class contains code to drag the hand into the selected lever
public class Lever : MonoBehaviour
{
    // Variables defined below
    public string JoystickID; //Which hand is on the lever
    public string ButtonID; //Which side of the car is being controlled
    public Transform target; //Which hand (virtual joystick) is on top of the lever
    private Vector3 startPos; //Initial position of the lever
    private Transform thisTransform;

    private bool handClosed; //If hand is dragging the lever
    private bool onLever; //If hand is on the lever
    private GameObject currentHand; //Hand that controls this lever
    private Joystick joystickScript; //Refrence to script

    //Initializes variables
    void Start()
    { 
        thisTransform = transform;
        startPos = thisTransform.position; //Position of the lever

        // JoystickID must be the exact scene name of a hand. Only "Hand Left" or "Hand Right" make
        // the lock and release calls do anything.
        currentHand = GameObject.Find(JoystickID);
        joystickScript = currentHand.GetComponent<Joystick>(); //Sets refrence to Joystick script once
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (onLever)
        {
            // handClosed is only cleared while the hand is on the lever and unpressed. If the hand
            // leaves while holding, the lever keeps following it.
            if (Input.GetButton(ButtonID)) //If lever is under correct hand and the joystick button is pressed
            {
                handClosed = true; //Closes the hand over the lever

            }
            else //If the hand is no longer pressing the button
            {
                handClosed = false; //Allows the hands to move again

                // The release is called every step the hand rests here unpressed, so the sprite
                // keeps being reset to open.
                if (JoystickID == "Hand Left") //If hand left is no longer pressing on the left lever
                {
                    joystickScript.leftVertRelease(); //Allows hand left to move on the x-axis again

                }
                else if (JoystickID == "Hand Right") //If hand right is no longer pressing on the right lever
                {
                    joystickScript.rightVertRelease(); //Allows hand right to move on the x-axis again
                }
            }
        }

        if (handClosed) //Hands over the levers
        {
            if (JoystickID == "Hand Left")
            {
                joystickScript.leftVertLock(); //Locks hand left on one side
            }
            else if (JoystickID == "Hand Right")
            {
                joystickScript.rightVertLock();  //Locks hand right on one side
            }


            //Sets and locks the hand over the lever
            Vector3 leverPosition = startPos;
            // The lever keeps its starting x and z and copies only the hand's y, so it slides
            // along one vertical track.
            leverPosition.y = currentHand.transform.position.y;
            thisTransform.position = leverPosition;
        }
    }


    //Checks for collider with hand
    void OnTriggerEnter2D(Collider2D other)
    {
        onLever = true; //Sets hand over lever
    }

    void OnTriggerExit2D(Collider2D other)
    {
        onLever = false; //Hand off lever
    }
}
