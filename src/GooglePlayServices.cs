/*
 * Reports scores and achievements to Game Center through KTGameCenter on iOS, and passes the
 * top-ten score data it returns to dataController. setup subscribes topTenScoresReturned to the
 * top10returned event, so it must run before any results from sendGCScores can be received.
 * sendGCScores asks for the top ten only when all of these hold: the game is outside the editor,
 * on iOS, at least ten seconds past level load, and the player is authenticated.
 */
using UnityEngine;

[System.Serializable]
public class googlePlayServices : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isSignedIn = false;   
	
	public static void setup()
	{
		KTGameCenter.SharedCenter().top10returned += topTenScoresReturned;
	}
	
	public static void setScore(int score)
	{
		if(coreController.isIos){
			KTGameCenter.SharedCenter().SubmitScore(score, "YOUR_LEADERBOARD_ID");
		} 
	}
	
	public static void unlockPipeAchievement(int type)
	{
		string mykey = null;
		// Types 0 to 4 each select one achievement key, which is then submitted with the value
		// 100, on iOS only.
		if(type == 0){ mykey = "YOUR_PIPE_ACHIEVEMENT_ID_0"; }
		else if(type == 1){ mykey = "YOUR_PIPE_ACHIEVEMENT_ID_1"; }
		else if(type == 2){ mykey = "YOUR_PIPE_ACHIEVEMENT_ID_2"; }
		else if(type == 3){ mykey = "YOUR_PIPE_ACHIEVEMENT_ID_3"; }
		else if(type == 4){ mykey = "YOUR_PIPE_ACHIEVEMENT_ID_4"; }
		
		print("Unlocking acheivement!");
		
		if(coreController.isIos){
			print("Unlocking achievement for Game Center");
			KTGameCenter.SharedCenter().SubmitAchievement(100, mykey);
		}
	}
	
	public static void unlockPremiumAchievement()
	{
		print("Unlocked premium");
		if(coreController.isIos){
			print("Unlocking premium for Game Center");
			KTGameCenter.SharedCenter().SubmitAchievement(100, "YOUR_PREMIUM_ACHIEVEMENT_ID");
		}
	}
	
	public static void showGameCenterLeaderboard(){
		print("Showing game center leaderboard");
		KTGameCenter.SharedCenter().ShowLeaderboard();
	}
	
	public static void topTenScoresReturned(string top10data){
		// Null or empty payloads are dropped, so dataController only receives data that actually
		// came back.
		if(!string.IsNullOrEmpty(top10data)){
			dataController.submitGameCenterScores(top10data);
		}
	}
	
	public static void sendGCScores(){
		if(Application.isEditor){
			return;
		}
		
		if(coreController.isIos){
			if(Time.timeSinceLevelLoad >= 10){
				if(KTGameCenter.SharedCenter().IsGameCenterAuthenticated()){
					print("SENDING SCORES TO GC"); KTGameCenter.SharedCenter().RetrieveTopTenScores();
				}
			
			}
		}
	}
	
	public void Main ()
	{
	}

}
