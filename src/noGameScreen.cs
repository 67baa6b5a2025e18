using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class noGameScreen : MonoBehaviour
{
	public noGameScreen()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Text and buttons are sized from Screen fractions so they scale with any resolution.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.Label(new Rect((float)(Screen.width / 4), (float)(Screen.height / 5), (float)(Screen.width / 2), (float)(Screen.height / 4)), "Require high resolution device to play this game.");
		if (GUI.Button(new Rect((float)(Screen.width / 4), (float)(Screen.height / 2), (float)(Screen.width / 2), (float)(Screen.height / 7)), "Exit"))
		{
			Application.Quit();
		}
	}
}
