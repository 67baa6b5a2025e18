/*
 * Draws an immediate-mode GUI screen with a fixed message and an Exit button that quits the
 * application; Start and Update do nothing.
 */
using System;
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

	public virtual void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 4, Screen.height / 5, Screen.width / 2, Screen.height / 4), "Require high resolution device to play this game.");
		if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 2, Screen.width / 2, Screen.height / 7), "Exit"))
		{
			Application.Quit();
		}
	}
}
