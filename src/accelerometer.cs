/*
 * Turns the device's sideways tilt into a damped angle and a 0 to 1 value, stored in static fields
 * for other scripts to read.
 */
using UnityEngine;
		[System.Serializable]

public class accelerometer : MonoBehaviour {
    private float maxTilt = 45.0f;
    private float rotationDamp = 1.75f;
    public static float tiltAngle = 0f;
    public static float tiltNormX;
    

	public accelerometer() {
	}
    
	public virtual void Awake (){

	}
	
	public virtual void Update (){
		manageAccelerometer();
	}

	public virtual void manageAccelerometer () {
		var tiltNorm = Input.acceleration.normalized.x * maxTilt * -1;
		tiltAngle = Mathf.LerpAngle (tiltAngle, tiltNorm, rotationDamp * Time.deltaTime);
		// This works out to 1 - (45 + tiltAngle) / 90, so an angle of 0 gives 0.5, 45 gives 0 and
		// -45 gives 1.
		tiltNormX = 1 - (maxTilt + tiltAngle) * 100/maxTilt *0.01f * 0.5f;
	}

	public virtual void Main (){
	}	}
