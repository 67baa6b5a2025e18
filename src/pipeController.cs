/*
 * Runs one pooled pipe pair. placePipe positions it, sets its gap, places a pickup through the
 * diamond controller and may start a fade-in. Update then drives up to three independent timed
 * effects, each measured from a start time on Time.timeSinceLevelLoad: sliding the halves apart,
 * fading in, and easing to a new height and gap. Entering the trigger counts a pass unless the
 * pipe was ignored, then asks layoutEngine to recycle the oldest pipe. pipeMath keeps the depth,
 * height and gap so another pipe can copy them.
 */
using System;
using UnityEngine;

[Serializable]
public class pipeController : MonoBehaviour
{
	public GameObject pipeUpper;

	public GameObject pipeLower;

	public GameObject pipeBridgeBase;

	public GameObject pipeSet;

	public GameObject pipeBridget;

	public diamondController diamond;

	public GameObject[] fadeObjects;

	public Shader transparentShaderSort;

	public Shader transparentShaderSolid;

	private bool animatingOut;

	private float animateOutStartTime;

	private float animateOutDuration;

	private float pipeMovementDistance;

	private float pipePositionUpper;

	private float pipePositionLower;

	private bool fadeInActive;

	private float fadeInStartTime;

	private float fadeInDuration;

	private bool shaderIsSolid;

	private bool wasIgnored;

	private Vector3 pipeMath;

	private Vector3 pipeMathAdjusted;

	private float adjustmentDuration;

	private bool isAdjusting;

	private float adjustStartTime;

	private int pipeNumber;

	private int objectType;

	private int placeCount;

	private int heartFrequency;

	public pipeController()
	{
		this.animateOutDuration = 0.75f;
		this.pipeMovementDistance = 15f;
		this.fadeInDuration = 2f;
		this.adjustmentDuration = 0.5f;
		this.heartFrequency = 5;
	}

	public virtual void Awake()
	{
		this.fadeInActive = false;
	}

	public virtual void Update()
	{
		// The slide-out only advances while the character is active, but its elapsed time keeps
		// counting, so after a pause it jumps ahead.
		if (this.animatingOut && characterController.characterActive)
		{
			this.manageAnimateOut();
		}
		if (this.fadeInActive)
		{
			this.manageFadeIn();
		}
		if (this.isAdjusting)
		{
			this.manageAdjustment();
		}
	}

	public virtual void adjustPipeSize(Vector3 newPipeMath)
	{
		// A request made while an adjustment is running is dropped, not queued.
		if (this.isAdjusting)
		{
			return;
		}
		this.isAdjusting = true;
		this.adjustStartTime = Time.timeSinceLevelLoad;
		this.pipeMathAdjusted = newPipeMath;
	}

	public virtual void manageAdjustment()
	{
		float progress = Mathf.SmoothStep(0f, 1f, (Time.timeSinceLevelLoad - this.adjustStartTime) / this.adjustmentDuration);
		// Each half sits half the interpolated gap from the center. Easing a gap from 4 to 6,
		// progress 0.5 puts the upper half at 2.5 and the lower half at -2.5.
		this.pipePositionUpper = Mathf.Lerp(this.pipeMath.z, this.pipeMathAdjusted.z, progress) * 0.5f;
		this.pipePositionLower = -Mathf.Lerp(this.pipeMath.z, this.pipeMathAdjusted.z, progress) * 0.5f;
		this.pipeUpper.transform.localPosition = new Vector3(0f, this.pipePositionUpper, 0f);
		this.pipeLower.transform.localPosition = new Vector3(0f, this.pipePositionLower, 0f);
		this.pipeSet.transform.localPosition = new Vector3(0f, Mathf.Lerp(this.pipeMath.y, this.pipeMathAdjusted.y, progress), 0f);
		if (progress >= 1f)
		{
			// Writing the targets back makes a later adjustment start from the new height and gap;
			// the depth in x is untouched.
			this.pipeMath.y = this.pipeMathAdjusted.y;
			this.pipeMath.z = this.pipeMathAdjusted.z;
			this.isAdjusting = false;
		}
	}

	public virtual void placePipe(float posZ, float posY, float openingDistance, bool fadeIn, string name, int pipeNum)
	{
		this.animatingOut = false;
		this.wasIgnored = false;
		this.pipeNumber = pipeNum;
		this.transform.position = new Vector3(0f, 0f, posZ);
		this.pipeSet.transform.localPosition = new Vector3(0f, posY, 0f);
		this.pipeBridget.transform.localPosition = new Vector3(0f, -coreController.groundOffset, 0f);
		this.pipePositionUpper = openingDistance * 0.5f;
		this.pipePositionLower = -openingDistance * 0.5f;
		this.pipeUpper.transform.localPosition = new Vector3(0f, this.pipePositionUpper, 0f);
		this.pipeLower.transform.localPosition = new Vector3(0f, this.pipePositionLower, 0f);
		this.pipeMath = new Vector3(posZ, posY, openingDistance);
		if (Application.isEditor)
		{
			this.objectType = dorbetixUtils.get01();
			this.diamond.placeObject(this.objectType);
		}
		else if (coreController.numPassedBest >= 10)
		{
			// With a best of at least 10, objects show only from pipe number 10 on, a heart every
			// heartFrequency-th one.
			if (this.pipeNumber >= 10)
			{
				// placeCount lives on this pooled object, so with five pipes in the pool it
				// advances once per recycle of this pipe, not once per pipe overall.
				this.placeCount++;
				if (this.placeCount == this.heartFrequency)
				{
					this.placeCount = 0;
					this.objectType = 1;
				}
				else
				{
					this.objectType = 0;
				}
				this.diamond.placeObject(this.objectType);
			}
		}
		else if (this.pipeNumber <= 5)
		{
			this.objectType = dorbetixUtils.get01();
			this.diamond.placeObject(this.objectType);
		}
		else if (dorbetixUtils.get01() == 0)
		{
			this.diamond.placeObject(0);
		}
		else
		{
			this.objectType = dorbetixUtils.get01();
			this.diamond.placeObject(this.objectType);
		}
		if (fadeIn)
		{
			// The sorting shader must be set first, because setOpacity does nothing while the
			// solid shader is active.
			this.setShader(false);
			this.setOpacity(0f);
			this.fadeInStartTime = Time.timeSinceLevelLoad;
			this.fadeInActive = true;
		}
		else
		{
			this.setShader(true);
		}
	}

	public virtual Vector3 getPipeMath()
	{
		return this.pipeMath;
	}

	public virtual void wasTriggered()
	{
		if (!coreController.gameplayActive)
		{
			return;
		}
		if (!this.wasIgnored)
		{
			// An ignored pipe already slid out in ignore, so it is only recycled.
			this.animateOut();
		}
		layoutEngine.replaceFirstPipe();
	}

	public virtual void animateOut()
	{
		this.animatingOut = true;
		this.animateOutStartTime = Time.timeSinceLevelLoad;
	}

	public virtual void manageAnimateOut()
	{
		float progress = Mathf.SmoothStep(0f, 1f, (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		float upperPosition = Mathf.SmoothStep(this.pipePositionUpper, this.pipePositionUpper + this.pipeMovementDistance, (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		float lowerPosition = Mathf.SmoothStep(this.pipePositionLower, this.pipePositionLower - this.pipeMovementDistance, (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		this.pipeUpper.transform.localPosition = new Vector3(0f, upperPosition, 0f);
		this.pipeLower.transform.localPosition = new Vector3(0f, lowerPosition, 0f);
		if (progress >= 1f)
		{
			this.animatingOut = false;
		}
	}

	public virtual void setOpacity(float opac)
	{
		if (this.shaderIsSolid)
		{
			return;
		}
		foreach (GameObject gameObject in this.fadeObjects)
		{
			Color color = gameObject.renderer.material.color;
			color.a = opac;
			gameObject.renderer.material.color = color;
		}
	}

	public virtual void manageFadeIn()
	{
		// Reduces to elapsed time over duration: one second into the two-second fade gives (100 -
		// 50) * 0.01 = 0.5.
		float opac = (100f - 100f * (this.fadeInStartTime + this.fadeInDuration - Time.timeSinceLevelLoad) / this.fadeInDuration) * 0.01f;
		this.setOpacity(opac);
		if (opac >= 1f)
		{
			this.fadeInActive = false;
			// Full opacity is set before switching to the solid shader, since afterwards
			// setOpacity would skip it.
			this.setOpacity(1f);
			this.setShader(true);
		}
	}

	public virtual void setShader(bool useSolidShader)
	{
		this.shaderIsSolid = useSolidShader;
		Shader shader = null;
		if (useSolidShader)
		{
			shader = this.transparentShaderSolid;
		}
		else
		{
			shader = this.transparentShaderSort;
		}
		// Only the two halves and the bridge base get the shader; fadeObjects are faded through
		// their material colors instead.
		this.pipeUpper.renderer.material.shader = shader;
		this.pipeLower.renderer.material.shader = shader;
		this.pipeBridgeBase.renderer.material.shader = shader;
	}

	public virtual void inTriggered()
	{
		if (!this.wasIgnored)
		{
			// The pass is reported before recycling, and ignored pipes never count.
			coreController.pipePassed();
		}
		this.wasTriggered();
	}

	public virtual void ignore()
	{
		// Repeated calls do nothing, so the slide-out starts only once.
		if (this.wasIgnored)
		{
			return;
		}
		this.animateOut();
		this.wasIgnored = true;
	}
}
