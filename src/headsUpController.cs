/*
 * Tracks the player's heart and diamond totals. It loads them from PlayerPrefs on Awake, writes
 * each change straight back, and mirrors it into the two TextMesh labels. Collecting diamonds
 * converts every full batch into hearts. A one-time welcome bonus is added whenever the stored
 * flag is not 1.
 */
using UnityEngine;

[System.Serializable]
public class headsUpController : MonoBehaviour
{
	[System.NonSerialized]
	public static int heartCount;
	[System.NonSerialized]
	public static int diamondCount;
	
	[System.NonSerialized]
	public static int numDiamondsForHeart = 100;
	[System.NonSerialized]
	public static int heartWelcomeBonus = 5; 
	
	public TextMesh _heartText;
	public TextMesh _diamondText;
	
	[System.NonSerialized]
	public static TextMesh heartText;
	[System.NonSerialized]
	public static TextMesh diamondText;
	
	public void Awake(){
		if(Application.isEditor){
			// In the editor a heart costs 10 diamonds instead of 100.
			numDiamondsForHeart = 10;
		}
		
		headsUpController.heartText = this._heartText;
		headsUpController.diamondText = this._diamondText;
		
		// Missing keys read as 0, so a first launch starts from zero before the bonus is added.
		headsUpController.heartCount = PlayerPrefs.GetInt("heartCount");
		headsUpController.diamondCount = PlayerPrefs.GetInt("diamondCount");
		
		// The bonus is added to the count and saved to heartCount with the flag.
		if(PlayerPrefs.GetInt("welcomeBonusGiven") != 1){
			print("Welcome to Flappy 3D! Here's a bonus of lives!");
			headsUpController.heartCount+= heartWelcomeBonus;
			PlayerPrefs.SetInt("heartCount", headsUpController.heartCount);
			PlayerPrefs.SetInt("welcomeBonusGiven", 1);
		}

		setHeartCount();
		setDiamondCount();
	}
	
	public void Update(){
	}
	
	public static void setDiamondCount(){
		
		diamondText.text = diamondCount.ToString();
		
	}
	
	public static void setHeartCount(){
		
		heartText.text = heartCount.ToString();
		
	}
	
	
	public static void increaseHeartCount(int val){
		
		headsUpController.heartCount+=val;
		PlayerPrefs.SetInt("heartCount", heartCount);
		
		setHeartCount();
		

		audioController.earnHeart();
	}
	
	public static void deductHearts(int val){
		heartCount-=val;
		// The count never goes below 0; deducting 7 from 5 leaves 0.
		if(heartCount <= 0){
			heartCount = 0;
		}
		PlayerPrefs.SetInt("heartCount", heartCount);

		setHeartCount();
		audioController.earnHeart();
	}
	
	public static void increaseDiamondCount(int val){
		
		headsUpController.diamondCount+=val;
		if(diamondCount >= numDiamondsForHeart){
			
			// Whole batches convert and the remainder stays: 95 + 12 = 107 gives 1 heart with 7
			// diamonds left.
			int heartsToAdd = diamondCount/numDiamondsForHeart;
			
			diamondCount-= heartsToAdd*numDiamondsForHeart;
			
			increaseHeartCount(heartsToAdd);
		}
		audioController.collectCoin();
		
		PlayerPrefs.SetInt("diamondCount", diamondCount);
		setDiamondCount();
	}
	
	public void Main ()
	{
	}

}
