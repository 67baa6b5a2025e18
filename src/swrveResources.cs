/*
 * Maps resource names to float values for the game; "game_difficulty" reads a Speed attribute with
 * default 1, and unknown names return 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class swrveResources : MonoBehaviour
{
	public static float getValue(string resource)
	{
		switch(resource)
		{
		case "game_difficulty":
			return getGameDifficultyResource();
		default:
			return 0;
		}
	}

	public static float getGameDifficultyResource()
	{
		return analytics.getResourceAttributeValue("game_difficulty", "Speed", 1f);
	}
}
