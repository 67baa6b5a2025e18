/*
 * Drives the player: a physics body, whose position other scripts read through the static
 * characterPos, and a bird model whose rotation follows the body's motion. While characterActive
 * is set, Update pushes the body along z at a speed that eases up over the run. Every frame it
 * also refreshes characterPos and recomputes the bird's tilt. Taps add upward velocity, and
 * contacts collect diamonds or pass failures to coreController.failRequest. initiateCharacter
 * starts a run, pause and unpause sleep and wake the body with a speed ramp on resume, and
 * resetCharacter returns it to the origin.
 */
using UnityEngine;
using System;

[Serializable]
public class characterController : MonoBehaviour
{
    public GameObject _physicsObject;
    public GameObject _flappyBird; 

    [NonSerialized]
    public static bool characterActive;
    [NonSerialized]
    public static GameObject physicsObject;
    [NonSerialized]
    public static Vector3 characterPos;
    [NonSerialized]
    public static GameObject flappyBird;
    [NonSerialized]
    public static Animation animationController;
    [NonSerialized]
    public static float gameStartTime;

    [NonSerialized]
    public static float upDownvelNorm;
    [NonSerialized]
    public static float upDownVelTime;
    [NonSerialized]
    public static float upDownRotation;
    [NonSerialized]
    public static float upDownVelocityZ;
    [NonSerialized]
    public static float smoothedupDownRotation;
    [NonSerialized]
    public static bool failTriggered;
    [NonSerialized]
    public static float forwardSpeed;
    
    [NonSerialized]
    public static float unPauseRampValue;
    [NonSerialized]
    public static bool rampingUp;
    [NonSerialized]
    public static float rampUpStartTime;
    [NonSerialized]
    public static float rampUpDuration = 1.5f;
    [NonSerialized]
    public static float rampUpTime = 240; //Helps smooth the increase in speed across the game
    
    /// <summary>
    /// Taps are ignored once the body's local y reaches 17.
    /// </summary>
    [NonSerialized]
    public static float maxHeight = 17;
    [NonSerialized]
    public static float flapSpeed = 3;
    [NonSerialized]
    public static float sideRotationLimitInGame = 5; //-/+ degrees
    [NonSerialized]
    public static float sideRotationLimitDefault = 30;
    /// <summary>
    /// The yaw swing narrows from 100 degrees (145 to 45) at idle to 10 degrees (-85 to -95) in
    /// play.
    /// </summary>
    [NonSerialized]
    public static Vector2 centerRotationLimitInGame = new Vector2(-85, -95);
    [NonSerialized]
    public static Vector2 centerRotationLimitDefault = new Vector2(145, 45);
    [NonSerialized]
    public static float upDownRotationLimit = 70;
    [NonSerialized]
    public static float upDownVelocityMax = 20;
    [NonSerialized]
    public static float upDownRecoveryRate = 100;
    
	public characterController()
	{
	}

    public void Awake()
    {
        characterActive = false;
        failTriggered = false;
        rampingUp = false;

        physicsObject = _physicsObject;
        flappyBird = _flappyBird;
        animationController =  (Animation)flappyBird.GetComponent(typeof(Animation));
        //set flap speed
        animationController["flap"].speed = flapSpeed;
        animationController["flap"].wrapMode = WrapMode.Loop;
        animationController.Play();

    }

    public void Update()
    {
        if (characterActive) moveCharacterForward();
        // Any exception here is swallowed, so characterPos keeps its last value.
        try
        {
            characterPos = physicsObject.transform.localPosition;
        }
        catch (Exception e)
        {
        }



        manageRotation();
    }

    public static void pauseCharacter()
    {
        try
        {
            physicsObject.rigidbody.Sleep();
        }
        catch (Exception e)
        {
            print("WARNING: There was a problem putting the character to sleep.");
        }
    }
    public static void unPauseCharacter()
    {
        try
        {
            physicsObject.rigidbody.WakeUp();
        }
        catch (Exception e)
        {
            print("WARNING: There was a problem waking the character up.");
        }
        // Resuming always restarts the speed ramp from zero.
        triggerRampUp();
    }
    public static void manageRotation()
    {
        float speed = 1.5f;
        float normSidewaysVector = (1 + Mathf.Sin(Time.time * speed)) * 0.5f;
        // gameplayTransitionTime blends the idle limits into the in-game ones: at 0 the roll
        // swings ±30 degrees, at 1 only ±5.
        float offsetRange = Mathf.Lerp(sideRotationLimitDefault, sideRotationLimitInGame, coreController.gameplayTransitionTime);
        float sidewaysOffset = Mathf.Lerp(-offsetRange,offsetRange,normSidewaysVector);

        // Adding 20 s to the time keeps the yaw sway out of step with the roll sway.
        float normSidewaysVector2 = (1 + Mathf.Sin((20+Time.time) * speed)) * 0.5f;
        float offsetRange2left = Mathf.Lerp(centerRotationLimitDefault.x ,centerRotationLimitInGame.x ,coreController.gameplayTransitionTime);
        float offsetRange2right = Mathf.Lerp(centerRotationLimitDefault.y, centerRotationLimitInGame.y, coreController.gameplayTransitionTime);
        float sidewaysCenterOffset = Mathf.Lerp(offsetRange2left, offsetRange2right, normSidewaysVector2);


        upDownvelNorm = Mathf.Clamp(physicsObject.rigidbody.velocity.y, -upDownVelocityMax, upDownVelocityMax);
        // Maps vertical velocity from -20..20 to 0..1. Example: -10 gives (1 - 0.5) × 0.5 = 0.25,
        // which the next line turns into a pitch of -35 degrees.
        upDownVelTime = (1 + (upDownvelNorm * 100 / upDownVelocityMax)*0.01f)*0.5f;
        upDownRotation = Mathf.Lerp(-upDownRotationLimit, upDownRotationLimit, upDownVelTime);

        // Damping from the model's current z angle makes pitch trail velocity by about 0.1 s and
        // wrap correctly across 0/360.
        smoothedupDownRotation = Mathf.SmoothDampAngle(flappyBird.transform.rotation.eulerAngles.z , upDownRotation , ref upDownVelocityZ , 0.1f);


        Vector3 rotEuler = new Vector3(sidewaysOffset, sidewaysCenterOffset, smoothedupDownRotation);
        Quaternion rot = flappyBird.transform.rotation;
        rot.eulerAngles = rotEuler;
        flappyBird.transform.rotation = rot;

    }
    public static void moveCharacterForward()
    {
        if (coreController.pauseState == 1) return;
        float forwardVelocity = 0;

        // SmoothStep over rampUpTime: 120 s into the run the scale is 0.5, so forwardSpeed sits
        // halfway along forwardVelocityRange.
        float forwardScale = Mathf.SmoothStep(0, 1, (coreController.timeSinceGameStarted - gameStartTime) / rampUpTime);

        forwardSpeed = Mathf.Lerp(coreController.forwardVelocityRange[0], coreController.forwardVelocityRange[1], forwardScale);

        if (rampingUp)
        {
            // After a start or resume, velocity climbs linearly from 0 to forwardSpeed over 1.5 s.
            // Mathf.Lerp clamps the scale, so a value past 1 on the last ramp frame is harmless.
            float rampUpScale = (Time.timeSinceLevelLoad - rampUpStartTime) / rampUpDuration;
            forwardVelocity = Mathf.Lerp(0, forwardSpeed, rampUpScale);
            if (rampUpScale >= 1) rampingUp = false;
        }
        else
        {
            forwardVelocity = forwardSpeed;
        }
        // Forward motion moves the transform directly rather than through the rigidbody, scaled by
        // smoothDeltaTime.
        physicsObject.transform.localPosition = new Vector3(physicsObject.transform.localPosition.x, physicsObject.transform.localPosition.y,physicsObject.transform.localPosition.z + (Time.smoothDeltaTime * forwardVelocity));
    }

    public static void triggerRampUp()
    {
        unPauseRampValue = forwardSpeed;
        rampingUp = true;
        rampUpStartTime = Time.timeSinceLevelLoad;
    }

    public static void initiateCharacter()
    {
        physicsObject.rigidbody.isKinematic = false;
        physicsObject.rigidbody.WakeUp();
        
        
        characterActive = true;
        failTriggered = false;
        rampingUp = false;
        gameStartTime = Time.timeSinceLevelLoad;
        // Each run starts at the slow end of the range and ramps up from zero.
        forwardSpeed = coreController.forwardVelocityRange[0];
        triggerRampUp();

    }

    public static void tap()
    {
        if (!characterActive) return;

        if (coreController.playerDidFail) return;
        // Each tap adds upwardsVelocity to the current vertical velocity rather than replacing it,
        // so a tap while falling fast gives less net lift.
        if (physicsObject.transform.localPosition.y < maxHeight)
        {
            audioController.flap();
            //Add an offset on a tap
            float newVel = (physicsObject.rigidbody.velocity.y + coreController.upwardsVelocity);
            Vector3 vel = physicsObject.rigidbody.velocity;
            vel.y = newVel;
            physicsObject.rigidbody.velocity = vel;
        }
        else
        {
            print("Tap prevented!");
        }
        
    }

    public static void playerExited()
    {

        // The guard makes this take effect once; initiateCharacter clears failTriggered again.
        if (failTriggered) return;
        failTriggered = true;
        characterActive = false;

    }
    
    public static void playerFailed()
    {
        coreController.failRequest();
    }

    public static void resetCharacter()
    {
        characterActive = false;
        physicsObject.rigidbody.Sleep();
        physicsObject.transform.localPosition = new Vector3(0, 0, 0);
        characterPos = physicsObject.transform.localPosition;

    }
    
    public static void continueCharacter()
    {
        // Below y = -4 the body snaps back to y = 0 before the tap. The tap still needs
        // characterActive set and coreController.playerDidFail false.
        if (physicsObject.transform.localPosition.y < -4)
        {
            int continuePos = 0;
            physicsObject.transform.localPosition = new Vector3(physicsObject.transform.localPosition.x,continuePos, physicsObject.transform.localPosition.z);
        }
        tap();
    }

    /// <summary>
    /// Trigger contacts are matched by object name: names containing diamond are collected, and
    /// names containing Fail end the run. One object can match both.
    /// </summary>
    public void OnTriggerEnter(Collider pipeElement)
    {
        if (pipeElement.gameObject.name.Contains("diamond"))
        {
            ((diamondController)pipeElement.gameObject.GetComponent(typeof(diamondController))).collect();
        }
        if (pipeElement.gameObject.name.Contains("Fail"))
        {
            playerFailed();
        }
    }
    
    public void OnCollisionEnter(Collision col)
    {
        // Solid contacts with the ground or pipe surfaces fail the player only once numPassedBest
        // is 10 or more.
        if (coreController.numPassedBest < 10) return;
        if (col.gameObject.name.Contains("ground"))
        {
            playerFailed();
        }
        if (col.gameObject.name.Contains("topPipeSurface"))
        {
            playerFailed();
        }
        if (col.gameObject.name.Contains("bottomPipeSurface"))
        {
            playerFailed();
        }
    }
    
}
