/*
 * Runs the in-level interface as a scene singleton. It shows and hides the DialogScreen entries in
 * Screens, pauses and resumes by setting Time.timeScale and muting SoundManager, and passes button
 * presses on to GameController, SceneController, AdController and the Android activity.
 * LockScreens is the central switch: Pause, Resume, the reward offers and the game-over paths all
 * go through it, and it calls PlayScreenSounds for end-of-level sounds and timer updates. The
 * pausePress flag is shared by Pause, PauseGameforVideo and Resume, so a pause or a resume takes
 * effect only once until the other one runs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


// level manager will controll
// pausing and other ui screens


public class LevelsUIManager : MonoBehaviour {


	public GameObject giftDialog;
	
    /// <summary>
    /// Set in Awake; a later manager replaces an earlier one, so this field points at the newest
    /// manager.
    /// </summary>
    public static LevelsUIManager instance; 	// make ui of singleton class

	// these are the screens which are seprate to each level

	public GameObject[] Canvases;

	// these are the main input screen during gameplay in this screen there are overlay and wall

	public DialogScreen[] Screens;
	
	
	
	// if level is pausded then 
	bool pausePress;
	public bool isRateUsActive;

    public Slider speedSlider;
    public Slider turnSlider;
    public GameObject YourSpeedUI;
    public GameObject PlayerUI;
    public GameObject OpenDoorButton;
    public GameObject CloseDoorButton;
    public GameObject TurnAheadUI;
    public GameObject LeftTurnImage;
    public GameObject RightTurnImage;
    public GameObject SlowDownUI;
    public GameObject GameOverText;
    /// <summary>
    /// PlayScreenSounds calls its SetLevelCompleteTime whenever a game over, times-up or
    /// level-complete screen is shown.
    /// </summary>
    public Timer _timerScript;

    void Awake()
    {
        MakeSingleton();
    }

    private bool shouldDestroyOnLoad = true;

    /// <summary>
    /// When a manager already exists, its whole GameObject is destroyed and this one takes its
    /// place, so the manager that wakes last wins.
    /// </summary>
    public void MakeSingleton()
    {
        // if instance is null then initialize it
        if (instance == null)
        {
            instance = this;
        }
        // else destroy the object with same tag so that only one singleton tagged object is in game
        else if (instance != this)
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    /// <summary>
    /// Exactly one arrow is left active, so an arrow from an earlier call never stays visible.
    /// </summary>
    public void ShowTurnAheadUI(bool shouldTurnLeft)
    {
        TurnAheadUI.SetActive(true);

        if (shouldTurnLeft)
        {
            LeftTurnImage.SetActive(true);
            RightTurnImage.SetActive(false);
        }
        else
        {
            LeftTurnImage.SetActive(false);
            RightTurnImage.SetActive(true);
        }

    }

    public void HideTurnAheadUI()
    {
        TurnAheadUI.SetActive(false);
    }

    /// <summary>
    /// Instance with shouldDestroyOnLoad argument
    /// </summary>
    /// <param name="_shouldDestroyOnLoad"></param>
    public void MakeSingleton(bool _shouldDestroyOnLoad)
    {
        // if instance is null then initialize it
        if (instance == null)
        {
            instance = this;
        }
        // else destroy the object with same tag so that only one singleton tagged object is in game
        else if (instance != this)
        {
            Destroy(instance.gameObject);
            instance = this;
        }
        ShouldDestroyOnLoad = _shouldDestroyOnLoad;	// set the shouldDestoryOnLoad to mentioned value

    }

    /// <summary>
    /// should destroy when changes scene or not
    /// </summary>
    public bool ShouldDestroyOnLoad
    {
        get { return shouldDestroyOnLoad; }
        // DontDestroyOnLoad is applied only when the flag becomes false; setting it back to true
        // later does not undo that, and the object still survives scene loads.
        set
        {
            shouldDestroyOnLoad = value;
            // check the should destory flag if its false then call dont destroy on load
            if (!shouldDestroyOnLoad)
                DontDestroyOnLoad(gameObject);

        }
    }


	void OnEnable()
	{ 
		// Runs on every enable, including after EnableCanvases(true), so the turn warning always
		// starts hidden.
		HideTurnAheadUI();

		RegisterRewardCallBack();
	}



	void RegisterRewardCallBack()
	{
	}

	void OnDisable()
	{
		UnRegisterRewardCallBack();
	}

	void UnRegisterRewardCallBack()
	{
	}

	void onRewardedVideoCompleted()
	{
    }


	void RewardedVideoComp()
	{
	}


    void Start()
    {
        // Switches the vehicle camera view once when the level starts, which needs
        // GameController.instance to be set already.
        ChangeCamera();
    }


	public void EnableCanvases(bool shouldEnable)
	{         // if deactivate canvas gameobject it will deactive also all the screens
		for (int i = 0; i < Canvases.Length; i++)
			Canvases[i].SetActive(shouldEnable);
        
        // Disabling this object also fires OnDisable, and enabling it fires OnEnable, which hides
        // the turn warning again.
        this.gameObject.SetActive(shouldEnable); // so activate the bullet and timer screen with this
    }

	public void GetReward()
	{
        Debug.LogWarning("unity time get reward");
        // Clears the times-up flag and moves the level deadline 75 s past now: 40 s after the
        // level loaded, the new LevelTime is 115. Resume then unpauses only if PauseGameforVideo
        // set pausePress earlier.
        GameController.instance.m_levelController._timerScript.TimesUp = false;
        GameController.instance.m_levelController._timerScript.LevelTime = Time.timeSinceLevelLoad + 75.0f;
		Resume();
	}

    public void GetHealthReward()
    {
        Resume();
    }

    void NoRewardForUser()
	{
		// Falls back to the times-up screen and hides every other screen.
		LockScreens(ScreenName.TimesUpScreen, true);
	}


    void NoHealthRewardForUser()
    {
        LockScreens(ScreenName.GameOverScreen, true);
    }

    /// <summary>
    /// Returns the object of the first entry with that name, or null when no entry has it.
    /// </summary>
    public GameObject getScreenObject(ScreenName _uiName)
	{
		for (int i = 0; i < Screens.Length; i++) {
			if (Screens [i]._ScreenName == _uiName) {
				return Screens [i].ScreenObject;
			}
		}

		return null;
	}

    public void LockScreens(ScreenName _screenName, bool shouldHideOtherScreens)
    {

        for (int i = 0; i < Screens.Length; i++)
        {
            if (Screens[i]._ScreenName == _screenName)
            {
                Screens[i].ScreenObject.SetActive(true);
                // End-of-level screens also trigger an ad; a name listed twice in Screens would
                // trigger it twice.
                if (_screenName == ScreenName.GameOverScreen || _screenName == ScreenName.LevelCompleteScreen || _screenName == ScreenName.LastLevelCompleteScreen)
                {
                    AdController._AdController.ShowADChangePage();
                }
            }
            else if (shouldHideOtherScreens)
            {
                // Reached only when hiding is requested; otherwise the other screens keep their
                // state and the target is layered on top of them.
                Screens[i].ScreenObject.SetActive(false);
            }

        }
        // Runs even when no entry matched, for example with ScreenName.none, which has no sound
        // branch.
        PlayScreenSounds(_screenName);

    }

    public void PlayScreenSounds(ScreenName _screenName)
    {
        // Only game over freezes time here; the times-up screen leaves timeScale unchanged. All
        // three outcomes record the completion time on the timer.
        if (_screenName == ScreenName.GameOverScreen)
        {
            Time.timeScale = 0;
            SoundManager.instance.SetLevelFailSound();
            _timerScript.SetLevelCompleteTime();
        }

        if (_screenName == ScreenName.TimesUpScreen)
        {
            SoundManager.instance.SetLevelFailSound();
            _timerScript.SetLevelCompleteTime();
        }

        if (_screenName == ScreenName.LevelCompleteScreen || _screenName == ScreenName.LastLevelCompleteScreen)
        {
            SoundManager.instance.SetLevelCompleteSound();
            _timerScript.SetLevelCompleteTime();
        }
    }

    public void DeactiveScreen(ScreenName _screenName)
    {
        for (int i = 0; i < Screens.Length; i++)
        {
            if (Screens[i]._ScreenName == _screenName)
            {
                Screens[i].ScreenObject.SetActive(false);
            }
        }
    }


    public void GotoMainMenu()
	{
        // timeScale persists across scene loads, so it is set back to 1 in case a pause or game
        // over left it at 0.
        Time.timeScale = 1.0f;
        SceneController.instance.GotoMainMenu();
	}



	public void Restart()
	{
        Time.timeScale = 1.0f;
        SceneController.instance.ReloadScene();
	}


	public void Resume()
	{
        // Does nothing unless a pause is in effect. Passing ScreenName.none hides every screen
        // whose name is not none.
        if (pausePress)
        {
            pausePress = false;
            Time.timeScale = 1.0f;
            LockScreens(ScreenName.none, true);
            SoundManager.instance.MuteSounds(false);
        }
	}



	public void GotoNextLevel()
	{
        SceneController.instance.currentLevel++;
        SceneController.instance.PreviousScene();
	}


	public void Game1()
	{
		GameConstants.Game1 ();
	}

	public void Game2()
	{
		GameConstants.Game2 ();
	}

	public void Game3()
	{
		GameConstants.Game3 ();
	}

	public void RateUs()
	{

	}

	public void RateUsLikeIt()
	{

	}

	public void RateUsDismiss()
	{

	}

	public void PauseGameforVideo()
	{
		// The same pause as Pause but without the pause screen or ad, so a reward screen can be
		// shown over the frozen game.
		if(!pausePress)
		{
			SoundManager.instance.MuteSounds (true);
			pausePress = true;
			Time.timeScale = 0;
		}
	}
		

	public void Pause()
	{

        // The pausePress guard makes repeated presses harmless: sounds, time, the pause screen and
        // the ad are touched only on the first one.
        if (!pausePress)
        {
            SoundManager.instance.MuteSounds(true);
			pausePress = true;
            Time.timeScale = 0;
            LockScreens(ScreenName.PauseScreen, true);

            AdController._AdController.ShowADChangePage();
        }
	}

	public void DismissRewardedVideoScreen()
	{
		// Order matters: Resume hides every screen, so the times-up screen must be shown after it,
		// or it would be hidden again.
		Resume ();
		instance.LockScreens (ScreenName.TimesUpScreen, true);
	}

    public void DismissHealthRewardedVideoScreen()
    {
        Resume();
        // Declining the health video ends the level, as NoHealthRewardForUser does.
        instance.LockScreens(ScreenName.GameOverScreen, true);
    }

    public void ShowTimeRewardedScreen()
	{
		// Skips the offer once the level is finished. Both level-complete entries must be in
		// Screens, because getScreenObject returns null for a missing one and reading
		// activeInHierarchy would then throw.
		if (!getScreenObject (ScreenName.LevelCompleteScreen).activeInHierarchy && !getScreenObject (ScreenName.LastLevelCompleteScreen).activeInHierarchy) {
            PauseGameforVideo ();
			LockScreens (ScreenName.TimeRewardedVideoScreen, true);
		}
	}


    public void ShowHealthRewardedScreen()
    {
        if (!getScreenObject(ScreenName.LevelCompleteScreen).activeInHierarchy && !getScreenObject(ScreenName.LastLevelCompleteScreen).activeInHierarchy)
        {
            PauseGameforVideo();
            LockScreens(ScreenName.BulletRewardedVideoScreen, true);
        }
    }


	public void WatchVideo()
	{
		AdController._AdController.showVideo("time");
	}

    public void WatchHealthVideo()
    {
        AdController._AdController.showVideo("health");
    }

    public void ShowTimeRewardedVideoScreen()
	{
        // Invoke runs on scaled time, so the half-second delay only passes while timeScale is
        // above zero.
        Invoke("ShowTimeRewardedScreen", 0.5f);

    }

    public void ShowHealthRewardedVideoScreen()
    {
        Invoke("ShowHealthRewardedScreen", 1.0f);

    }

    public void RateUsScreen()
    {
    }

    public void ChangeCamera()
    {
        GameController.instance.m_VehicleCameraController.ChangeCameraView();
    }

    public void OpenTrainDoor()
    {
        // The button hides itself, so the door command is sent once each time it is shown; the
        // player object must carry a TrainInputController.
        OpenDoorButton.SetActive(false);
        GameController.instance.m_playerController.GetComponent<TrainInputController>().OpenTrainDoors();
    }
    public void CloseTrainDoor()
    {
        CloseDoorButton.SetActive(false);
        GameController.instance.m_playerController.GetComponent<TrainInputController>().CloseTrainDoors();
    }

    public void SetGameOverText(string gameoverText)
    {
        // GameOverText must carry a UI Text component, or GetComponent returns null and the
        // assignment throws.
        GameOverText.GetComponent<Text>().text = gameoverText;

    }

    public void ShowGiftDialog()
    {
		giftDialog.SetActive(true);
    }	

    public void HideGiftDialog()
    {
        giftDialog.SetActive(false);
		// Closing the gift dialog always ends with the jifei call to the Android side.
		jifei();
    }

    public void callAndroidGiftPop()
    {
        // Gets the running Android activity through UnityPlayer.currentActivity and calls its
        // popGift method; the using blocks release both Java references afterwards.
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject javaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                javaObject.Call("popGift");
            }
        }
    }

	
    public void jifei(){
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject javaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                javaObject.Call("jifei");
            }
        }
	}
   
}
