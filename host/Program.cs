// The start: plays the game scene on the engine stand-in's player and feeds it commands from
// standard input (tap X Y, wait S, screen, quit).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Action scene = GameScene.Build;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") Player.dataFolder = args[i + 1];
			else if (args[i] == "--device") Player.deviceModel = args[i + 1];
			else if (args[i] == "--scene" && args[i + 1] == "noGame") scene = GameScene.BuildNoGame;
		}
		Player.Load(scene);
		string line;
		while (!Player.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "tap" && words.Length == 3) Player.Tap(Number(words[1]), Number(words[2]));
			else if (words[0] == "wait" && words.Length == 2) Player.Wait(Number(words[1]));
			else if (words[0] == "screen") Console.Write(Player.ListingText());
			else if (words[0] == "quit") break;
			else Console.WriteLine("commands: tap X Y | wait S | screen | quit");
		}
		if (!Player.hasQuit) Player.Quit();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
