/*
 * Static helpers for interpolation, time text and coin flips.
 */
using UnityEngine;
		[System.Serializable]

public class dorbetixUtils : MonoBehaviour {
    

	public dorbetixUtils() {
	}
    public static float Lerp (float low, float high, float v) {
		return (v*(high-low)) + low;
	}
    public static string formatTime (float t) {
				// The seconds are rounded first, so 125.4 gives "2:05".
				return string.Format("{0:0}:{1:00}", Mathf.Floor(Mathf.Round(t)/60), Mathf.Round(t)%60);
			}

        

	public static int get01 () {
		// The integer range excludes 3, so this returns 0 or 1.
		return Random.Range(1,3) - 1;
	}

	public virtual void Main (){
	}	}
