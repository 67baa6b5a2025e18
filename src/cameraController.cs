/*
 * Moves the camera each frame to trail the character. It stays followDistance behind on z, sways
 * along x on a slow sine and eases toward the character's height on y, then looks at the
 * character.
 */
using UnityEngine;
using System;

[Serializable]
public class cameraController : MonoBehaviour
{
    [NonSerialized]
    public static float followDistance = 10;
    [NonSerialized]
    public static float zDamp = 2;
    [NonSerialized]
    public static float yDamp = 55;
    [NonSerialized]
    public static float maxOffset = 2.5f;
    [NonSerialized]
    public static float camSpeed = 0.15f;
    [NonSerialized]
    public static float cameraYposFloor = -3;
    [NonSerialized]
    public static Transform cameraTransform;
    [NonSerialized]
    public static float xPos;
    [NonSerialized]
    public static float zPos;
    [NonSerialized]
    public static float zVel;
    [NonSerialized]
    public static float yPos;
    [NonSerialized]
    public static float yVel;
    
	public cameraController()
	{
	}

    public void Awake()
    {
        cameraTransform = transform;
    }

    public void Update()
    {

        // The sine is mapped from -1..1 to 0..1, so x swings between -2.5 and 2.5 with a period of
        // about 42 s (2π/0.15).
        float normSidewaysVector = (1 + Mathf.Sin(Time.time * camSpeed)) * 0.5f;

        xPos = Mathf.Lerp(-maxOffset, maxOffset, normSidewaysVector);
        zPos = characterController.characterPos.z - followDistance;
        // The target height never goes below -3. The smoothing time is deltaTime × 55, so it
        // varies with frame rate.
        yPos = Mathf.SmoothDamp(cameraTransform.localPosition.y, Mathf.Clamp(characterController.characterPos.y, cameraYposFloor, 1000), ref yVel, Time.deltaTime * yDamp);

        cameraTransform.localPosition = new Vector3(xPos, yPos, zPos);
        cameraTransform.LookAt(characterController.characterPos);
    }
}
