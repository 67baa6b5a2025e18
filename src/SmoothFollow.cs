/*
 * Keeps the object behind its target: each frame it eases its yaw toward the target's yaw and its
 * height toward the target's height plus the height offset, then places itself distance units back
 * along that yaw. It then replaces the world x with a slow sine sway and turns to face the target.
 * When no target is set, it does nothing.
 */
using UnityEngine;
		[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]

public class SmoothFollow : MonoBehaviour {
    public Transform target;

    private float distance = 10.0f;
    private float height;
    private float heightDamping = 2.0f;
    private float rotationDamping = 10.0f;
    private float maxOffset = 2.5f;
    private float camSpeed = 0.15f;

    public SmoothFollow () {
	}
	virtual public void  Update (){
		if (!target)
			return;

		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// The lerp factor grows with frame time; with damping 10 at 60 fps each frame covers about
		// a sixth of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

		// The swing runs from 0 to 1, so x sways between -2.5 and 2.5 over about 42 seconds,
		// starting at 0. It overwrites the x taken from the target.
		var swing = (1 + Mathf.Sin (Time.time * camSpeed)) * 0.5f; var swingPosition = transform.position; swingPosition.x = Mathf.Lerp (-maxOffset, maxOffset, swing); transform.position = swingPosition;

		transform.LookAt(target);
	}

	public virtual void Main (){
	}	}
