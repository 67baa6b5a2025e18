// Stand-in for the AdColony video ads plug-in for Unity, written for this project's scripts.
using System;

/// <summary>Test hook: when a test sets videoAvailable false, no video is available and Show* does nothing.</summary>
public static class AdColonyStandIn
{
	public static bool videoAvailable = true;
}

/// <summary>A video is available in every zone and "plays" at once: Show* reports it watched through OnVideoFinished.</summary>
public static class AdColony
{
	public static Action<bool> OnVideoFinished;

	static void Report(string line) => Console.WriteLine("adcolony: " + line);

	public static void Configure(string appVersion, string appId, params string[] zoneIds) =>
		Report("Configure " + appVersion + " " + appId + " " + string.Join(",", zoneIds));

	public static bool IsVideoAvailable(string zoneId)
	{
		Report("IsVideoAvailable " + zoneId + " -> " + AdColonyStandIn.videoAvailable);
		return AdColonyStandIn.videoAvailable;
	}

	public static bool ShowVideoAd(string zoneId) => Show("ShowVideoAd " + zoneId);

	public static bool ShowV4VC(bool popupResult, string zoneId) => Show("ShowV4VC " + popupResult + " " + zoneId);

	static bool Show(string call)
	{
		bool plays = AdColonyStandIn.videoAvailable;
		Report(call + (plays ? " -> watched" : " -> no video"));
		if (plays) OnVideoFinished?.Invoke(true);
		return plays;
	}
}
