/*
 * Sets the sky's scale to 50 on Awake, then every frame places it at height 130 and 150 units
 * ahead of the character along z.
 */
using System;
using UnityEngine;
[Serializable]
public class skyController : MonoBehaviour
{
	private float size = 50f;
	private float yOffset = 130f;
	private float followDistance = 150f;
	private float zDepth = 0f;
	public virtual void Awake()
	{
		this.transform.localScale = new Vector3(this.size, this.size, this.size);
	}
	public virtual void Update()
	{
		this.zDepth = characterController.characterPos.z + this.followDistance;
		this.transform.position = new Vector3(0f, this.yOffset, this.zDepth);
	}
}
