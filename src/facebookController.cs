/*
 * Holds Facebook state behind static methods; only setup does work, calling FacebookCombo.init.
 */
using System;
using UnityEngine;

public class facebookController : MonoBehaviour {
	
	public static String userID; //facebook ID	
	public static Boolean haveUserData; //has fetched user data
	
	public void Awake(){
		// Cleared on each Awake; nothing shown sets it true.
		haveUserData = false;
	}
	
	public void Update(){
	
	}
	
	public static void setup(){
		print("Setting up Facebook");
		FacebookCombo.init();
	}
	
	public static void logScore(int score){
	}
	
	public static void getPermissions(){
	}
	
	public static void login(){
	}
	
	public static void requestPublishPermissions(){
	
	}
	
	public static void scorePostCompleted(bool wasSuccessful){
	}
	
	public static Boolean isLoggedIn(){
		// Always reports not logged in.
		return false;
	}
	
	
	//=================================================================== HIGH SCORE STUFF

	public static void getScores(){
		
	
	}
	
	public static void scoreDataReturned(String path, object content){
		
	
	}	
	
	public static void getUserData(){
	
	}
	
	public static void getUserDataFinished(string error, FacebookMeResult result){
	}
}
