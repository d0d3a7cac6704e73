/*
 * Handles the main-menu buttons: it toggles the settings, exit and options panels, starts play
 * through SceneController, and passes privacy and exit requests to AdController or the Android
 * activity.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public GameObject SettingScreen;
	public GameObject ExitScreen;
	public GameObject RemoveAdsButton;
	public GameObject UnlockAllButton;
    public GameObject OptionsPanel;

    /// <summary>
    /// Starts true, so the first ShowOptionsPanel call sends false to the animator, and later calls
    /// alternate.
    /// </summary>
    private bool isOptionsPanelOpen = true;


    // Use this for initialization
    void Awake()
	{

    }

	void Start()
	{
        SettingScreen.SetActive(false);
        ExitScreen.SetActive(false);

        // GetInt returns 0 when the key is missing; open world mode is flagged only when the
        // stored count is exactly 10.
        if (PlayerPrefs.GetInt("LevelsUnlocked") == 10)
        {
            PlayerPrefs.SetInt("hasOpenWorldMode", 1);
        }
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Play()
	{
        SceneController.instance.NextScene();
	}

	public void Settings(bool shouldClose)
	{
        if (shouldClose)
        {
            SettingScreen.SetActive(false);
        }
        else
        {
            SettingScreen.SetActive(true);    
        }
		
	}


    public void Privacy()
    {
        AdController._AdController.Privacy();
    }

    public void Exit()
    {
        print("Exit");
		// Calls exit on the current Android activity; the using blocks release both Java
		// references.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject javaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				javaObject.Call("exit");
			}
		}
    }

    public void RateUs()
    {
        
   }

    public void MoreAppsYes()
    {
        
    }

	public void DoExit()
	{
		AdController._AdController.exit ();
	}

	public void DontExit()
	{
		ExitScreen.SetActive (false);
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

    public void ShowOptionsPanel()
    {
        Debug.Log("here");
        isOptionsPanelOpen = !isOptionsPanelOpen;

        Animator anim = OptionsPanel.GetComponent<Animator>();
        anim.SetBool("ShouldOpen", isOptionsPanelOpen);

    }

   
}
