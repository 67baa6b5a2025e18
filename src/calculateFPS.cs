/*
 * Measures frame rate and switches four materials between low- and high-resolution textures to
 * suit the device. Update counts frames over windows of 1/updateRate seconds. When another script
 * sets checkFPSCall, the next Update compares the latest FPS with three thresholds and picks high
 * textures, low textures, or the newSceneEnable flag. If checkPipeGeomCall is also set, a texture
 * change rebuilds the layoutEngine pipes at a matching geometry level. Update and the texture,
 * pipe and save methods return at once unless isActive is set, and onceTextureReduce and
 * newSceneEnable persist through PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class calculateFPS : MonoBehaviour
{
    // Frames accumulated over the interval
    public int frameCount;
    
    // Time accumulated over the interval
    public float dt;
    
    // Current FPS
    public float fps;
    
    // Rate at which to sample FPS
    public float updateRate;

    public Material groundMat;
    public Material bridgeMat;
    public Material skyPanelMat;
    public Material transparentTextMat;
    
    public Texture2D groundtex_low;
    public Texture2D bridgetex_low;
    public Texture2D skyPaneltex_low;
    public Texture2D transparenttex_low;

    public Texture2D groundtex_high;
    public Texture2D bridgetex_high;
    public Texture2D skyPaneltex_high;
    public Texture2D transparenttex_high;
    
 
    /// <summary>
    /// A one-shot request: Update clears it after a single threshold check.
    /// </summary>
    [NonSerialized]
    public static bool checkFPSCall;
     /// <summary>
     /// When set, the next texture change also rebuilds the pipes and clears this flag.
     /// </summary>
     [NonSerialized]
    public static bool checkPipeGeomCall;
    /// <summary>
    /// Set once the low textures are applied; a later reading below 30 fps then sets
    /// newSceneEnable.
    /// </summary>
    [NonSerialized]
    public static bool onceTextureReduce;
    [NonSerialized]
    public static bool newSceneEnable;
 
    [NonSerialized]
    public static float highDeviceFPSLimit;
    [NonSerialized]
    public static float midDeviceFPSLimit;
    [NonSerialized]
    public static float lowDeviceFPSLimit;
    [NonSerialized]
    public static int tapMade;
    [NonSerialized]
    public static bool isActive;
    
	public calculateFPS()
	{
		updateRate = 4f;
	}
	
	static calculateFPS()
	{
		
	}

	/// <summary>
	/// Clears both persisted flags, so loadData must run after this to restore them.
	/// </summary>
	public static void setup()
	{
	    if (!isActive)return;
	    
        checkFPSCall = false;
        checkPipeGeomCall = false;
        onceTextureReduce = false;
        newSceneEnable = false;
        highDeviceFPSLimit = 55;
        midDeviceFPSLimit = 40;
        lowDeviceFPSLimit = 30;
        tapMade = 0;
	}
	
    public void Update()
    {
        if (!isActive) return;
        // Sample dt
        frameCount++;
        dt += Time.deltaTime;

        // If we have reached the evaluation interval
        if (dt > 1.0f / updateRate)
        {
            // Calculate new FPS
            fps = (frameCount / dt);

            // Reset
            frameCount = 0;
            // Subtracting the window instead of zeroing dt carries the overshoot into the next
            // window.
            dt -= 1.0f / updateRate;
        }
        
        //Check fps once after Tap.
        if (checkFPSCall)
        {
            checkFPSCall = false;
            // At 55 fps or more the high textures load. From 40 to 55 fps nothing changes. Below
            // 40 the low textures load, unless the textures were already reduced, the reading is
            // below 30 and newSceneEnable is still false; then the flag is set and saved instead.
            if (fps >= highDeviceFPSLimit)
            {
                setHighTexture();
            }
            else
            {
                if (onceTextureReduce && (fps < lowDeviceFPSLimit) && !newSceneEnable)
                {
                    newSceneEnable = true;
                    saveData();
                }
                else
                {
                    if (fps < midDeviceFPSLimit)
                    {
                        setLowTexture();
                    }
                }
                
            }
        }
    }
    
    public static void newSceneFadeFinished() // called when newScene UI is finished fading in.
    {
        
        print("new Scene fade finished" );
    }

    public void setLowTexture()
    {
        if (!isActive)return;
        groundMat.mainTexture = groundtex_low;
        bridgeMat.mainTexture = bridgetex_low;
        skyPanelMat.mainTexture = skyPaneltex_low;
        transparentTextMat.mainTexture = transparenttex_low;
        onceTextureReduce = true;
        if(checkPipeGeomCall)
        {
            checkPipeGeomCall = false;
            setPipeGeom(0);
        }
    }
    
    public void setHighTexture()
    {
        if (!isActive)return;
        groundMat.mainTexture = groundtex_high;
        bridgeMat.mainTexture = bridgetex_high;
        skyPanelMat.mainTexture = skyPaneltex_high;
        transparentTextMat.mainTexture = transparenttex_high;
        
        if(checkPipeGeomCall)
        {
            checkPipeGeomCall = false;
            setPipeGeom(1);
        }
    }
    
    public void setPipeGeom(int pipeGeomLevel)
    {
        if (!isActive)return;
        
        //destroy all exsisting pipes
        for (int i = 0; i < layoutEngine.numPipesToBuild; i++)
        {
            GameObject obj = null;
            obj =  GameObject.Find("pipe_" + i);
            Destroy(obj);
        }
        
        layoutEngine.pipeGeomLevel = pipeGeomLevel;
        //rebuild pipes
        layoutEngine.setup = false;
        
        layoutEngine.randomizeLayout();
        
    }
    
    public static void loadData()
	{
		if (!isActive)return;
        
        // A missing key reads as 0, so both flags start false on a first run.
        onceTextureReduce = PlayerPrefs.GetInt ("onceTextureReduce") == 1 ? true : false;
        newSceneEnable = PlayerPrefs.GetInt ("newSceneEnable") == 1 ? true : false;

	}

	public static void saveData()
	{
		if (!isActive) return;
		
		PlayerPrefs.SetInt ("onceTextureReduce", onceTextureReduce == true? 1: 0);
        PlayerPrefs.SetInt ("newSceneEnable", newSceneEnable == true? 1: 0);
	}
	
}
