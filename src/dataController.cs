using System;
using UnityEngine;
using SimpleJSON;

public class dataController : MonoBehaviour {
	
	public static string apiEndpoint = "http://www.highscores.example/f3d?f=getQuickStats";
	public static string scoreData;
	
	public static int[] highScoreValues = new int[]{};
	public static String[] highScoreNames = new String[]{};
	public static int highestScore;
	
	public static int lowestLeaderboardScore;
	
	public static WWW dataConnection;
	public static WWW scoreSubmitConnection;
	
	public static bool checkScoreData;
	public static bool checkSubmissionData;
	
	public static Boo.Lang.ICallable scoreSubmitCB;

	public void Awake(){
		checkScoreData = false;
		// -1 means no leaderboard has loaded yet; coreController.pipePassed skips the world-record
		// check in that case.
		highestScore = -1;
		lowestLeaderboardScore = -1;
		scoreData = PlayerPrefs.GetString("scoreData");
		if(PlayerPrefs.GetInt("scoreDataSet") == 1) processHighScoreData();
	}
	
	public void Update(){
		if(checkScoreData && dataConnection.isDone){
			checkScoreData = false;
			processScoreData();
		}
		
		if(checkSubmissionData && scoreSubmitConnection.isDone){
			checkSubmissionData = false;
			processSubmissionData();
		}
	}
	
	public static void fetchHighScores(){
		// A new request replaces dataConnection, and Update stops polling any earlier one that has
		// not finished.
		dataConnection = new WWW(apiEndpoint);
		checkScoreData = true;
	}
	
	public static void processScoreData(){
		var N = JSON.Parse(dataConnection.text);
		if(N == null){
			Debug.Log("There was a fatal error downloading high scores");
			return;
		}
		var error = N["error"].Value;
		// The error field is compared as text: a response counts as a success only when its error
		// value reads "null".
		if(error != "null"){
			Debug.Log("There was a problem downloading high scores!");
			Debug.Log(error);
		}else{
			scoreData = dataConnection.text;
			processHighScoreData();
		}
	}
	
	/// <summary>
	/// Counts the entries, then fills both arrays. The first entry becomes highestScore and the
	/// last becomes lowestLeaderboardScore, so this depends on the order of the list.
	/// </summary>
	public static void processHighScoreData(){
		//assume data is set!
		JSONNode rawData = JSON.Parse(scoreData);
		JSONArray highScores = rawData["data"].AsArray;
		
		//Check if we should submit our gamecenter scores
		string needsSubmit = rawData["ns"];
		// "ns" is checked as text rather than as a boolean; any value that lacks the substring
		// "alse" starts a score upload.
		if(!needsSubmit.Contains("alse")){
			googlePlayServices.sendGCScores();
		}
		
		//Parse the data and organize it
		int highScoreSize = 0;
		foreach(JSONNode highScore in highScores){
			highScoreSize++;
		}
		
		highScoreValues = new int[highScoreSize];
		highScoreNames = new String[highScoreSize];
		int counter = 0;
		foreach(JSONNode highScore in highScores){
			// Each entry is an array whose first element is the score as text and whose second is
			// the name.
			string pipeNum = highScore[0];
			highScoreValues[counter] = UnityScript.Lang.UnityBuiltins.parseInt(pipeNum);
			highScoreNames[counter] = highScore[1];
			lowestLeaderboardScore = highScoreValues[counter];
			counter++;
		}
		highestScore = highScoreSize > 0 ? highScoreValues[0] : -1;
		
		//after parsed or done:
		PlayerPrefs.SetString("scoreData", scoreData);
		PlayerPrefs.SetInt("scoreDataSet", 1);
	}
	
	public static void submitHighScore(object pipeNum, object name, object email, object secret, object completionHandler){
		
		
		string submitEndpoint = "http://highscores.example/f3d?f=submitHighScore&keySecret=";
		submitEndpoint +=  secret;
		submitEndpoint += "&pNum=" + pipeNum;
		// The name and email are URL-escaped before they are put in the query string.
		submitEndpoint += "&name=" + WWW.EscapeURL((string)name) + "&";
		submitEndpoint += "email=" + WWW.EscapeURL((string)email);
		submitEndpoint += "&gd=" + coreController.gameDuration;
		// The stored callback is later called with an array of two items: a success flag and a
		// message.
		scoreSubmitCB = (Boo.Lang.ICallable)completionHandler;
		scoreSubmitConnection = new WWW(submitEndpoint);
		checkSubmissionData = true;
		
	}
	
	public static void processSubmissionData(){
		var N = JSON.Parse(scoreSubmitConnection.text);
		if(N == null){
			Debug.Log("There was a fatal error submitting high score");
			scoreSubmitCB.Call(new object[]{false, string.Empty});
			return;
		}
		var error = N["error"].Value;
		var msg = N["msg"].Value;
		if(error != "null"){
			print("There was an error reported");
			scoreSubmitCB.Call(new object[]{false, msg});
		}else{
			if(msg == "success"){
				scoreSubmitCB.Call(new object[]{true, "success"});
				// Fetches the leaderboard again after a successful submit, so the new score shows
				// up.
				fetchHighScores();
			}
		}
	}
	
	public static void submitGameCenterScores(string data){
		// The response of this request is never read.
		WWW connection = new WWW("http://highscores.example/f3d?f=sgcs&d=" + WWW.EscapeURL(data));
	}
	
}
