// Stand-in for the KTGameCenter plug-in (Game Center / Google Play Games sign-in and leaderboards), written for this project's scripts.
using System;

/// <summary>The player is never signed in: calls print one line and do nothing else.</summary>
public class KTGameCenter
{
	static KTGameCenter shared;

	public event Action<string> top10returned;

	public static KTGameCenter SharedCenter() => shared ??= new KTGameCenter();

	static void Report(string line) => Console.WriteLine("gamecenter: " + line);

	public bool IsGameCenterAuthenticated()
	{
		Report("IsGameCenterAuthenticated -> False");
		return false;
	}

	public void SubmitScore(long score, string leaderboardId) => Report("SubmitScore " + score + " " + leaderboardId + " (not signed in)");

	public void SubmitAchievement(float percentComplete, string achievementId) =>
		Report("SubmitAchievement " + percentComplete.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + achievementId + " (not signed in)");

	public void ShowLeaderboard() => Report("ShowLeaderboard (not signed in)");

	public void RetrieveTopTenScores() => Report("RetrieveTopTenScores (not signed in)");
}
