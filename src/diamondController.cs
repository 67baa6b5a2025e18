/*
 * A floating pickup that is either a diamond or a heart. placeObject shows the chosen model and
 * starts the glow, Update spins and bobs it while active, and collect counts it once through
 * headsUpController.
 */
using System;
using UnityEngine;

public class diamondController : MonoBehaviour {	
	
	public ParticleSystem glowParticles;
	public ParticleSystem burstParticles;
	
	public GameObject diamondGeom;
	public GameObject heartGeom;
	
	private float rotationSpeed = 100;
	private bool isCollected;
	
	//for launching
	private float yPosTime;
	private float yPos;
	private float yPosOffsetVariance;
	private float vSpeed = 0.8f;
	
	private bool isActive;
	
	private GameObject currentObject;
	private int currentObjectType; //0 is diamond, 1 is heart
	
	public void Awake(){
		hideAll();
	}
	
	public void hideAll(){
		isActive = false;
		glowParticles.Stop();
		burstParticles.Stop();
		diamondGeom.SetActive(false);
		heartGeom.SetActive(false);
		if(currentObject) currentObject.SetActive(false);
	}
	
	public void Update(){
		if(!isActive) return;
		transform.Rotate(0, Time.deltaTime * rotationSpeed, 0);
		
		// Maps the sine to the range 0..1 and moves between diamondVariance.x and .y, one cycle
		// every 2π/0.8 ≈ 7.85 s. The random offset keeps pickups from bobbing in step.
		yPosTime = (1 + Mathf.Sin((yPosOffsetVariance + Time.time) * vSpeed)) * 0.5f;
		yPos = Mathf.Lerp(layoutEngine.diamondVariance.x, layoutEngine.diamondVariance.y, yPosTime);
		Vector3 position = transform.localPosition;
		position.y = yPos;
		transform.localPosition = position;
	}
	
	public void placeObject(int objectType){
		hideAll();
		currentObjectType = objectType;
		if(currentObjectType == 0) currentObject = diamondGeom;
		else if(currentObjectType == 1) currentObject = heartGeom;
		
		currentObject.SetActive(true);
		isActive = true;
		isCollected = false;
		glowParticles.Play();
		yPosOffsetVariance = UnityEngine.Random.Range(0, 100);
	}
	
	/// <summary>
	/// Both guards stop a second count, or a count after hideAll.
	/// </summary>
	public void collect(){
		if(isCollected) return;
		if(!isActive) return;
		isCollected = true;
		burstParticles.Play();
		glowParticles.Stop();
		currentObject.SetActive(false);
		if(currentObjectType == 0) headsUpController.increaseDiamondCount(1);
		else if(currentObjectType == 1) headsUpController.increaseHeartCount(1);
	}
	
}
