using UnityEngine;
using UnityEngine.UI;

//Class contains code that controls how the hands are moved, how the look, and where they are locked
public class Joystick : MonoBehaviour
{
    // Variables defined below
    public bool leftJoystick = true; //Hand moving side
    public Transform target; //Virtual joystick or Virtual lever
    public Sprite handOpen; //Hand open image
    public Sprite handClosed; //Hand closed image
    public Sprite handPoke; //Hand poking image
    //Moving left joystick
    private float leftX;
    private float leftY;

    //Moving right joystick
    private float rightX;
    private float rightY;

    private Vector3 startPos; //Initial position of hand
    private Transform thisTransform;
    private bool buttonPressing; //If player is pressing button


    // Start is called before the first frame update
    void Start()
    {
        thisTransform = transform;
        startPos = thisTransform.position; //Position of the joystick

        // The ranges are a tenth of the screen size, fixed at start. For 1920x1080 the hand
        // travels up to 192 px sideways and 108 px vertically either way.
        leftX = Screen.width / 10f; //Hand movement range on the x-axis
        leftY = Screen.height / 10f; //Hand movement range on the y-axis

        rightX = Screen.width / 10f; //Hand movement range on the x-axis
        rightY = Screen.height / 10f; //Hand movement range on the y-axis

        buttonPressing = false;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // While a button is pressed the hand stays frozen where it is, keeping it over the button.
        if (!buttonPressing)
        {
            if (leftJoystick) //Moving left joystick
            {
                Vector3 handOffset = Vector3.zero;
                handOffset.x = Input.GetAxis("LeftJoystickHorizontal") * leftX; //Joystick and mouse input
                // The vertical input is inverted before scaling, unlike the horizontal one.
                handOffset.y = Input.GetAxis("LeftJoystickVertical") * -leftY;

                // Position is set from startPos every step, not accumulated, so the hand returns
                // to its start when the stick centres.
                thisTransform.position = startPos + handOffset; //Allows hands to move
            }
            else //Moving right joystick
            {
                Vector3 handOffset = Vector3.zero;
                handOffset.x = Input.GetAxis("RightJoystickHorizontal") * rightX; //Joystick and mouse input
                handOffset.y = Input.GetAxis("RightJoystickVertical") * -rightY;

                thisTransform.position = startPos + handOffset; //Allows hands to move
            }
        }
    }

    /// <summary>
    /// Only the horizontal range is zeroed. The hand can still move vertically, which lets it drag
    /// the lever along y.
    /// </summary>
    public void leftVertLock() //Locks the left hand on the lever
    {
        leftX = 0;

        GetComponent<Image>().sprite = handClosed; //Changed sprite to closed hand image
    }

    public void rightVertLock() //Locks the right hand on the lever
    {
        rightX = 0;

        GetComponent<Image>().sprite = handClosed; //Changed sprite to closed hand image
    }

    /// <summary>
    /// The range is taken from the current screen width again, so it matches Start only if the
    /// width is unchanged.
    /// </summary>
    public void leftVertRelease() //Allows left hand to move back so player can grab the other lever
    {
        leftX = Screen.width / 10f;

        GetComponent<Image>().sprite = handOpen; //Changed sprite to open hand image
    }

    public void rightVertRelease() //Allows right hand to move back so player can grab the other lever
    {
        rightX = Screen.width / 10f;

        GetComponent<Image>().sprite = handOpen; //Changed sprite to open hand image
    }

    public void buttonPress() //Changes sprite to poking hand when player is on a button
    {
        buttonPressing = true; //Player is pressing a button (Turn signals or Reverse)

        GetComponent<Image>().sprite = handPoke; //Changed sprite to poking hand image
    }

    public void buttonRelease() //Changes sprite to open hand when player is not on a button
    {
        buttonPressing = false; //Player is not pressing a button (Turn signals or Reverse)

        GetComponent<Image>().sprite = handOpen; //Changed sprite to open hand image
    }
}
