using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

//Class contains codes that allow users to press the reverse button to make the character move back and forward
public class Reverse : MonoBehaviour
{
    // Variables defined below
    public Sprite buttonUp; //Images of reverse button not pressed
    public Sprite buttonDown; //Images of reverse button pressed
    public AudioSource backupSound; //Sound of reverseing

    private Joystick joystickScript; //Refrence to script
    private GameObject handSelected;
    private ThirdPersonCharacter characterScript; //Refrence to character script
    private bool buttonPressed; //Checks if the button been pressed once already
    private bool rightDown, leftDown; //If R2 or L2 was pressed for this physics step
    private bool rightWaiting, leftWaiting; //Presses in frames that ran no physics step
    private bool stepped; //If a physics step ran in this frame

    // Start is caled before the first frame update
    void Start()
    {
        characterScript = GameObject.Find("ThirdPersonController").GetComponent<ThirdPersonCharacter>(); //Sets refrence to script once

    }

    void FixedUpdate()
    {
        //Everything is on on Trigger Stay due to trigger enter would only read the code on the first frame of collider with hand collider
        //A press counts on the first physics step of its frame, or on the next step if its frame ran none
        rightDown = rightWaiting || (Input.GetButtonDown("R2") && !stepped);
        leftDown = leftWaiting || (Input.GetButtonDown("L2") && !stepped);
        rightWaiting = leftWaiting = false;
        stepped = true;
    }

    void Update()
    {
        if (!stepped) //Keeps the press for the next physics step
        {
            rightWaiting |= Input.GetButtonDown("R2");
            leftWaiting |= Input.GetButtonDown("L2");
        }
        stepped = false;
    }

    //Checks for collider with hand
    void OnTriggerStay2D(Collider2D other)
    {
        // OnTriggerStay2D fires every physics step while overlapping, so the hand is looked up by
        // name each step. The presses come from FixedUpdate, so each counts on one step only.
        if (other.name == "Hand Right")
        {
            handSelected = GameObject.Find(other.name);
            joystickScript = handSelected.GetComponent<Joystick>(); //Sets refrence to Joystick script once

            // The right hand uses R2 here, the same button as the right turn signal.
            if (rightDown) //If hand is on  the button and the button is pressed
            {
                joystickScript.buttonPress(); //Hand sprite is poking

                // Each press flips the sign, so an odd number of presses means reverse.
                // buttonPressed flips with it, so the sprite and sound stay in step with the
                // direction.
                characterScript.m_MoveSpeedMultiplier *= -1; //Reverses the character in by negiative in other words move backwards

                if (buttonPressed)
                {
                    GetComponent<Image>().sprite = buttonUp; //Changes the button sprite to regular position
                    backupSound.Stop();
                }
                else
                {
                    GetComponent<Image>().sprite = buttonDown; //Changes the button sprite to be moved inw
                    backupSound.Play();
                }
                buttonPressed = !buttonPressed;

            }
            else
            {
                // The release is called on every step without a fresh press, so the poking sprite
                // shows only on the press step.
                joystickScript.buttonRelease(); //Hand sprite is open

            }

        }
        else if (other.name == "Hand Left")
        {
            handSelected = GameObject.Find(other.name);
            joystickScript = handSelected.GetComponent<Joystick>(); //Sets refrence to Joystick script once

            // The left hand uses L2, matching the left turn signal.
            if (leftDown) //If hand is on  the button and the button is pressed
            {
                joystickScript.buttonPress(); //Hand sprite is poking

                characterScript.m_MoveSpeedMultiplier *= -1; //Reverses the character in by negiative in other words move backwards

                if (buttonPressed)
                {
                    GetComponent<Image>().sprite = buttonUp; //Changes the button sprite to regular position
                    backupSound.Stop();
                }
                else
                {
                    GetComponent<Image>().sprite = buttonDown; //Changes the button sprite to be moved in
                    backupSound.Play();
                }

                // This is shared with the right-hand branch, so presses from either hand alternate
                // the same state.
                buttonPressed = !buttonPressed;
            }
            else
            {
                joystickScript.buttonRelease(); //Hand sprite is open
            }
        }

    }
}
