/*
 * Forwards trigger entries from any collider whose name contains characterGeometry to the
 * pipeController on parentObject, which Awake looks up once.
 */
using System;
using UnityEngine;

[Serializable]
public class pipeTriggerController : MonoBehaviour
{
	public GameObject parentObject;

	private pipeController parentController;

	public pipeTriggerController()
	{
	}

	public virtual void Awake()
	{
		this.parentController = (pipeController)this.parentObject.GetComponent(typeof(pipeController));
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider trigger)
	{
		if (trigger.name.Contains("characterGeometry"))
		{
			this.parentController.inTriggered();
		}
	}
}
