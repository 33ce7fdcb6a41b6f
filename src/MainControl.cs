using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine;
using UnityEngine.UI;

//Class contains main codes that controls the movements of the character, timer, and camera shaking
public class MainControl : MonoBehaviour
{
    // Variables defined below
    public float moveAmount; //Deicdes the speed of the character (Depends on how fast lever is pushed down)
    public float turnAmount; //Decides how fast the character turns left or right (Depends on signal button pressed)
    public Transform target; //Character the camera follows
    public Text timerText; //Refrence to in game timer

    public Transform csTransform; //Refrence to camera transform
    public float csPower = 0.7f; //Camera shake for cone bumps variables
    public float csDuration = 1f;
    public float csSlowDown = 1f;
    //Public only
    public float mcTime; //Elapsed time of the level
    
    //Private only
    private float leverDif; //Finds the difference between two levers

    //Checks current position of both levers
    private float leftLeverY;
    private float rightLeverY; 

    private float leftLeverMove; //How much the left lever as move by its postion difference
    private float rightLeverMove; //How much the right lever as move by its postion difference

    private ThirdPersonUserControl myControls; //Refrence to the character script

    private float currentY; //Center position of the levers
    private float elapsedTime; //Elapsed time counter
    private bool csShouldShake; //If camera should be shaking when cone was touched

    private Vector3 csStartPosition; //Camera starting/original position
    private float intialDuration; //Original duration of camera shake

    //Initializes the variables
    void Start()
    {
        // The scene objects "ThirdPersonController", "Left Dial" and "Right Dial" must exist under
        // those exact names.
        myControls = GameObject.Find("ThirdPersonController").GetComponent<ThirdPersonUserControl>(); //Sets refrence to script once

        //Sets the start postion of the both levers
        leftLeverY = GameObject.Find("Left Dial").transform.position.y;
        rightLeverY = GameObject.Find("Right Dial").transform.position.y;

        //Sets the default position
        currentY = rightLeverY;

        // This value is overwritten with 0 below. The timer is built by summing deltaTime, not by
        // subtracting a start time.
        elapsedTime = Time.time;

        //Camera shake setup
        csTransform = Camera.main.transform;
        csStartPosition = csTransform.localPosition;
        intialDuration = csDuration;

        elapsedTime = 0; //Resets time to 0 seconds
    }

    void FixedUpdate()
    {
        //Constant timer for the level
        elapsedTime += Time.deltaTime;
        mcTime = elapsedTime;
        string minutes = ((int)elapsedTime / 60).ToString(); //Minutes timer
        // For example, 125.7 s shows as "2:05", the seconds padded to two digits.
        string seconds = Mathf.Floor(elapsedTime % 60).ToString("00"); //Second timer
        
        timerText.text = minutes + ":" + seconds; //Changes text on screen

        //Keeps track of what the positions of both levers are
        float checkLeftLever = GameObject.Find("Left Dial").transform.position.y;
        float checkRightLever = GameObject.Find("Right Dial").transform.position.y;

        //Checks if the positions of both levers have been changed
        if (leftLeverY != checkLeftLever)
        {
            leftLeverMove = Mathf.Abs(checkLeftLever - leftLeverY); //How much the left lever moved
            leftLeverY = GameObject.Find("Left Dial").transform.position.y; //Checks the current position of the left lever
        }
        else
        {
            leftLeverMove = 0f;
        }
        if (rightLeverY != checkRightLever)
        {
            rightLeverMove = Mathf.Abs(GameObject.Find("Right Dial").transform.position.y - rightLeverY); //How much the right lever moved
            rightLeverY = GameObject.Find("Right Dial").transform.position.y; //Checks the current position of the right lever
        }
        else
        {
            rightLeverMove = 0f;
        }
   
        // The summed offsets of both levers from the right lever's start are divided by a tenth of
        // the screen height, the hand's vertical range. With both levers at rest leverDif is 0 and
        // the multiplier below is 2.0.
        leverDif = Mathf.Abs(((leftLeverY - currentY) + (rightLeverY - currentY)) / (Screen.height / 10f)); //Finds how how far the levers are from their center position
        // Example: moves of 3 and 2 with leverDif 0.5 give 5 * 1.5 = 7.5.
        moveAmount = Mathf.Abs(leftLeverMove + rightLeverMove) * (2.0f - leverDif); //Puts more pressure to the body speed when the levers are closer together 

        //Sends the values of the movement and turn to the character script
        myControls.incomingMove = moveAmount;
        myControls.incomingTurn = turnAmount;

        //Camera shake if character hit a cone
        if (csShouldShake)
        {
            if (csDuration > 0)
            {
                // The shake is centred on the last follow position. LateUpdate stops tracking
                // while shaking, so the camera holds still apart from the jitter.
                csTransform.localPosition = followPosition + Random.insideUnitSphere * csPower;
                // With csDuration 1 and csSlowDown 1 the shake lasts about one second.
                csDuration -= Time.deltaTime * csSlowDown;
            }
            else
            {
                csShouldShake = false;
                // The duration is restored so the next cone gets a full shake.
                csDuration = intialDuration;
            }
        }
    }

    //Called from Cones script to add a 10 second penalty to the timer and to shake the screen
    public void coneBump()
    {
        // A bump during an active shake adds the penalty but does not restart the shake.
        elapsedTime += 10f;
        csShouldShake = true;
    }

    // Late update is called after all the other funtions are done
    void LateUpdate()
    {
        if (!csShouldShake)
        {
            //Sets the camera View to a fixed X position but dynamic Y and Z position
            followPosition.z = target.position.z - 14f; //Offset of -14 behind the character
            followPosition.y = target.position.y + 10.9f; //Offset of +10.9 above the character
            transform.position = followPosition;
        }
    }

    private Vector3 followPosition = Vector3.zero;
}
