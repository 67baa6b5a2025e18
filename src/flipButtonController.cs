/*
 * Flips an object about its Y axis between 0 and 180 degrees to show one of two sides. showSide
 * either snaps to the side or starts a 0.3 s eased animation, which Update runs until it ends.
 */
using System;
using UnityEngine;

public class flipButtonController : MonoBehaviour {

	private int currentSide;
	private int newSide;
	private float animationStartTime;
	private Boolean isAnimating;
	private float animationDuration = 0.3f;
	private float animationTime;
	
	public void Awake(){
		currentSide = 0;
	}
	
	public void Update(){
		if(isAnimating) manageAnimation();
	}
	
	public void showSide(int sideToShow, Boolean animate){
		newSide = sideToShow;
		// A request to animate while a flip is running takes the else branch and snaps straight to
		// the new side.
		if(animate && !isAnimating){
			animationStartTime = Time.timeSinceLevelLoad;
			isAnimating = true;
		}else{
			setAnimationState(1.0f);
			currentSide = newSide;
			isAnimating = false;
		}
	}
	
	public void setAnimationState(float t){ //0 - 1, back rotation to front
		float rot;
		// For side 1, t = 0.5 gives a rotation of 90 degrees; side 0 runs the same range in
		// reverse.
		if(newSide == 1) rot = Mathf.Lerp(0, 180, t);
		else rot = Mathf.Lerp(180, 0, t);
		Quaternion rotation = transform.localRotation;
		rotation.eulerAngles = new Vector3(0, rot, 0);
		transform.localRotation = rotation;
	}
	
	public void manageAnimation(){
		animationTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration));
		setAnimationState(animationTime);
		if(animationTime >= 1.0f){
			isAnimating = false;
			currentSide = newSide;
		}
	}
	
}
