using System;
using UnityEngine;
[Serializable]
public class skyController : MonoBehaviour
{
	private float size = (float)50;
	private float yOffset = (float)130;
	private float followDistance = (float)150;
	private float zDepth = (float)0;
	public virtual void Awake()
	{
		((Component)this).transform.localScale = new Vector3(this.size, this.size, this.size);
	}
	/// <summary>
	/// The sky keeps a fixed height and stays 150 units ahead of the player on z.
	/// </summary>
	public virtual void Update()
	{
		this.zDepth = characterController.characterPos.z + this.followDistance;
		((Component)this).transform.position = new Vector3((float)0, this.yOffset, this.zDepth);
	}
}
