using UnityEngine;
using UnityEngine.UI;


//Class contains codes that allow users to press the turn buttons to make the character rotate
public class BodyTurn : MonoBehaviour
{
    // Variables defined below
    public string ButtonID; //Which side of the car is being controlled
    public GameObject handSelected; //Which hand is on the turn signal
    public Sprite buttonUp; //Images of signal not pressed
    public Sprite buttonDown; //Images of signal pressed
    public AudioSource turnSound; //Sound of signal pressed

    public GameObject turnSignal;
    private bool onLever; //Determines if hand is over top of the lever
    private MainControl mainControls; //Refrences to the controls script
    private Joystick joystickScript;
    private Animator anim;
    private bool soundOn = false; //Determines if signal sound is playing


    void Start()
    {
        // The camera object must be named exactly "Main Camera" and carry MainControl. The turn
        // value is written straight into that shared script.
        mainControls = GameObject.Find("Main Camera").GetComponent<MainControl>(); //Sets refrence to script once
        joystickScript = handSelected.GetComponent<Joystick>(); //Sets refrence to script once
        anim = turnSignal.GetComponent<Animator>();
    }

    /// <summary>
    /// Any 2D collider entering this trigger sets onLever, not only the selected hand. Nothing here
    /// runs unless something overlaps.
    /// </summary>
    void FixedUpdate()
    {
        if (onLever) //If hand is over the turn signal
        {
            if (Input.GetButton(ButtonID)) //If the correct hand is on the correct signal and button is pressed
            {
                // Only "L2" and "R2" change turnAmount. Any other ButtonID still plays the sound
                // and swaps sprites but never turns. At Unity's default 0.02 s physics step,
                // holding adds 0.1 per step, about 5 per second, with no upper limit.
                if(ButtonID == "L2")
                {
                    mainControls.turnAmount -= 0.1f; //Increases the rotation of the body
                }
                else if(ButtonID == "R2")
                {
                    mainControls.turnAmount += 0.1f; //Increases the rotation of the body
                }

                // soundOn keeps the clip from restarting every step while the button stays held.
                if (soundOn == false)
                {
                    turnSound.Play(); //Plays the sound of the signals been pressed
                }

                joystickScript.buttonPress(); //Hand sprite is closed
                soundOn = true; //Sound is on
                anim.SetBool("animOn", true);

                GetComponent<Image>().sprite = buttonDown; //Images of signal pressed
            }
            else //If hand is remove or stops pressing the signal
            {
                // Letting go snaps turnAmount straight back to zero. This branch runs every step
                // the hand rests here unpressed.
                mainControls.turnAmount = 0; //No more rotation
                joystickScript.buttonRelease(); //Hand is open

                turnSound.Stop(); //Sound isn't playing
                soundOn = false; //Sound is not playing
                anim.SetBool("animOn", false);

                GetComponent<Image>().sprite = buttonUp; //Button sprite doesn't move
            }
        }
    }

    //Checks for collider with hand
    void OnTriggerEnter2D(Collider2D other)
    {
        onLever = true; //Hand is on turn signal

    }

    void OnTriggerExit2D(Collider2D other)
    {
        onLever = false; //Hand is off turn signal
    }
}
