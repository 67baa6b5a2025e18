/*
 * Exposes the scene's sound clips as static AudioSources, so gameplay code can trigger sounds
 * without a reference to this component. Awake copies each Inspector field into its static twin,
 * clears gameMusicPlaying, and sets muteAll only when running in the editor. Each sound-effect
 * method returns early under muteAll; otherwise it sets that source's volume and plays it.
 * Starting music stops the ambient birdsong, and stopping music starts it again. setVolume drives
 * the global AudioListener volume, which scales every source at once.
 */
using UnityEngine;

[System.Serializable]
public class audioController : MonoBehaviour 
{
    /// <summary>
    /// Inspector slots; Awake copies each one into its static twin below.
    /// </summary>
    public AudioSource _gameMusic;
    public AudioSource _sfxCoin;
    public AudioSource _sfxGameStart;
    public AudioSource _sfxHighScorePassed;
    public AudioSource _sfxNewWorldRecord;
    public AudioSource _sfxMadeLeaderboard;
    public AudioSource _sfxFlap;
    public AudioSource _sfxPlayerFailed;
    public AudioSource _sfxAmbientBirds; 
    public AudioSource _sfxReset;
    public AudioSource _sfxCoinCollect;
    public AudioSource _extraLife;
    public AudioSource _continueDeclined;

    [System.NonSerialized]
    public static AudioSource gameMusic;
    [System.NonSerialized]
    public static AudioSource sfxCoin;
    [System.NonSerialized]
    public static AudioSource sfxGameStart;
    [System.NonSerialized]
    public static AudioSource sfxHighScorePassed;
    [System.NonSerialized]
    public static AudioSource sfxNewWorldRecord;
    [System.NonSerialized]
    public static AudioSource sfxMadeLeaderboard;
    [System.NonSerialized]
    public static AudioSource sfxFlap;
    [System.NonSerialized]
    public static AudioSource sfxPlayerFailed;
    [System.NonSerialized]
    public static AudioSource sfxAmbientBirds;
    [System.NonSerialized]
    public static AudioSource sfxReset;
    [System.NonSerialized]
    public static AudioSource sfxCoinCollect;
    [System.NonSerialized]
    public static AudioSource extraLife;
    [System.NonSerialized]
    public static AudioSource continueDeclined;
    
    /// <summary>
    /// Holds the last value passed to setVolume; playGameMusic will not start while it is 0.
    /// </summary>
    [System.NonSerialized]
    public static float masterVolume;
    /// <summary>
    /// Stops playGameMusic from restarting a track that is already playing.
    /// </summary>
    [System.NonSerialized]
    public static bool gameMusicPlaying;
    /// <summary>
    /// Set only in the editor; it silences the sound-effect methods and the birdsong.
    /// </summary>
    [System.NonSerialized]
    public static bool muteAll;
    
	public audioController()
	{
	}

    public void Awake()
    {
        gameMusic = _gameMusic;
        sfxCoin = _sfxCoin;
        sfxGameStart = _sfxGameStart;
        sfxHighScorePassed = _sfxHighScorePassed;
        sfxNewWorldRecord = _sfxNewWorldRecord;
        sfxMadeLeaderboard = _sfxMadeLeaderboard;
        sfxFlap = _sfxFlap;
        sfxPlayerFailed = _sfxPlayerFailed;
        sfxAmbientBirds = _sfxAmbientBirds;
        sfxReset = _sfxReset;
        gameMusicPlaying = false;
        sfxCoinCollect = _sfxCoinCollect;
        extraLife = _extraLife;
        continueDeclined = _continueDeclined;
        if (Application.isEditor) muteAll = true; else muteAll = false;
    }
    public static void setVolume(float vol)
    {
        masterVolume = vol;
        // AudioListener.volume is global and multiplies every source's own volume: a vol of 0.5
        // with the coin's 0.5 gives 0.25.
        AudioListener.volume = vol;
    }
    public static void playGameMusic()
    {
        // masterVolume is applied to the listener in setVolume.
        if (masterVolume == 0f) return;
        if (gameMusicPlaying) return;
        // Music is also blocked in the editor, separately from muteAll.
        if (Application.isEditor) return;
        gameMusic.Play();
        gameMusicPlaying = true;
        // Starting music silences the birdsong.
        stopAmbientBirds();
    }
    public static void stopGameMusic()
    {
        // Stops music even when muteAll is set, then restarts the birds, which stay silent under
        // muteAll.
        gameMusic.Stop();
        gameMusicPlaying = false;
        playAmbientBirds();
    }
    
    public static void playAmbientBirds()
    {
        if (muteAll) return;

        // Birds run at 0.6 and coin at 0.5; every other effect plays at full volume 1.
        float volMul = 0.6f;

        sfxAmbientBirds.volume = volMul;

        sfxAmbientBirds.Play();
    }

    public static void stopAmbientBirds()
    {
        sfxAmbientBirds.Stop();
    }

    public static void coin()
    {
        if (muteAll) return;
        float volMul = 0.5f;

        sfxCoin.volume = volMul;

        sfxCoin.Play();
    }
    
    public static void startGameSound()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxGameStart.volume = volMul;
        sfxGameStart.Play();
    }


    public static void flap()
    {
        if (muteAll) return;
        float volMul =  1;
        sfxFlap.volume = volMul;
        sfxFlap.Play();
    }

    public static void playerFailed()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxPlayerFailed.volume = volMul;
        sfxPlayerFailed.Play();
        // The fail clip is followed at once by the game-start clip, so the two overlap.
        startGameSound();
    }
    public static void newPersonalBest()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxHighScorePassed.volume = volMul;
        sfxHighScorePassed.Play();
    }

    public static void playPositiveFail()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxMadeLeaderboard.volume = volMul;
        sfxMadeLeaderboard.Play();
    }

    public static void worldRecord()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxNewWorldRecord.volume = volMul;
        sfxNewWorldRecord.Play();
    }
    public static void reset()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxReset.volume = volMul;
        sfxReset.Play();
    }
    public static void collectCoin()
    {
        if (muteAll) return;
        float volMul = 1;
        sfxCoinCollect.volume = volMul;
        sfxCoinCollect.Play();
    }
    public static void earnHeart()
    {
        if (muteAll) return;
        float volMul = 1;
        extraLife.volume = volMul;
        extraLife.Play();
    }
    public static void continueDenied()
    {
        if (muteAll)return;
        float volMul = 1;
        continueDeclined.volume = volMul;
        continueDeclined.Play();
    }
}
