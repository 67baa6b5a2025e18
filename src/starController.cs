/*
 * A tappable star with separate on and off geometry, only one of which is active at a time;
 * starActive records which one. Awake sets full opacity and runs setup, which starts the star off
 * and registers toggleState as the tap handler on both geometries. A tap flips the state and
 * passes this star to the callback given to onChange. Calls made through setActiveState change the
 * state without notifying.
 */
using Boo.Lang;
using System;
using UnityEngine;
[Serializable]
public class starController : MonoBehaviour
{
	public GameObject starGeomOn;
	public GameObject starGeomOff;
	private bool starActive = false;
	private string nameOff = null;
	private string nameOn = null;
	private ICallable updateCallback = null;
	private int starInt = 0;
	private float masterOpacity = 0f;
	public virtual void Awake()
	{
		this.masterOpacity = 1f;
		this.setup();
	}
	public virtual void Update()
	{
	}
	public virtual void turnOn(bool useCallback)
	{
		if(this.starActive)
		{
			return;
		}
		this.starGeomOn.SetActive(true);
		this.starGeomOff.SetActive(false);
		this.starActive = true;
		if(useCallback)
		{
			this.starChanged();
		}
	}
	public virtual void turnOff(bool useCallback)
	{
		if(!this.starActive)
		{
			return;
		}
		this.starGeomOn.SetActive(false);
		this.starGeomOff.SetActive(true);
		this.starActive = false;
		if(useCallback)
		{
			this.starChanged();
		}
	}
	public virtual void setActiveState(bool state)
	{
		if(state)
		{
			this.turnOn(false);
		}
		else
		{
			this.turnOff(false);
		}
	}
	public virtual void setup()
	{
		this.nameOff = "star_" + Convert.ToString(UnityEngine.Random.Range(11111, 99999));
		this.nameOn = "star_" + Convert.ToString(UnityEngine.Random.Range(11111, 99999));
		this.starGeomOff.name = this.nameOff;
		this.starGeomOn.name = this.nameOn;
		this.starGeomOn.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.starGeomOff.transform.localPosition = new Vector3(0f, 0f, 0f);
		// turnOff returns early when starActive is already false, so the flag is forced to true
		// first to make it actually switch to the off geometry.
		this.starActive = true;
		this.turnOff(false);
		touchTracker.onTouchStart(this.starGeomOn, this.toggleState);
		touchTracker.onTouchStart(this.starGeomOff, this.toggleState);
	}
	public virtual void toggleState()
	{
		if(this.starActive)
		{
			this.turnOff(true);
		}
		else
		{
			this.turnOn(true);
		}
	}
	/// <summary>
	/// Holds a single callback; a later call replaces it, and null turns notification off.
	/// </summary>
	public virtual void onChange(ICallable changeCallback)
	{
		this.updateCallback = changeCallback;
	}
	public virtual void starChanged()
	{
		if(this.updateCallback == null)
		{
			return;
		}
		this.updateCallback.Call(new object[]
		{
			this
		});
	}
	public virtual bool isActive()
	{
		return this.starActive;
	}
	/// <summary>
	/// Integer tag kept for the owner; the star itself never reads it.
	/// </summary>
	public virtual void setInt(int i)
	{
		this.starInt = i;
	}
	public virtual int getInt()
	{
		return this.starInt;
	}
	public virtual void setOpacity(float opac)
	{
		this.masterOpacity = opac;
		Color onColor = this.starGeomOn.renderer.material.color;
		onColor.a = this.masterOpacity;
		this.starGeomOn.renderer.material.color = onColor;
		Color offColor = this.starGeomOff.renderer.material.color;
		offColor.a = this.masterOpacity;
		this.starGeomOff.renderer.material.color = offColor;
	}
}
