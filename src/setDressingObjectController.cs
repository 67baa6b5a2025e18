/*
 * Hides this part's mushroomGroup until coreController.numPassed reaches 6; the check runs each
 * time the part is placed.
 */
using System;
using UnityEngine;
[Serializable]
public class setDressingObjectController : MonoBehaviour
{
	public GameObject mushroomGroup;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void manageSetDressing()
	{
		if(coreController.numPassed < 6)
		{
			this.mushroomGroup.SetActive(false);
		}
		else
		{
			this.mushroomGroup.SetActive(true);
		}
	}
}
