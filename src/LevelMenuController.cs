/*
 * Drives a horizontally scrolling level-selection menu whose items are the children of Content,
 * each item holding a button, a selected marker, a lock and a rewarded-video overlay at fixed
 * child positions. Start reads the unlocked-level count from PlayerPrefs, creating it as 1 when
 * absent. It then resets every item, scrolls Content to the current selection and calls LockView.
 * LockView marks the selected item, hands the choice to SceneController and offers the first
 * locked level for unlocking by video. A completed rewarded video reaches GetReward, which stores
 * one more unlocked level and rebuilds the menu the same way.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelMenuController : MonoBehaviour {
	public GameObject Content;
	public GameObject SelectLevelButton;
	public GameObject VideoNotAvailableScreen;

	[HideInInspector]
	public GameObject[] Levels;

	/// <summary>
	/// Child positions inside each level item; button_index keeps its default 0, so the button is
	/// child 0 and the video overlay child 3.
	/// </summary>
	int selected_index = 1;
	int locks_index = 2;
	int button_index;
	int rewardedVideo_index = 3;
	/// <summary>
	/// selected is 1-based, like the stored unlocked count.
	/// </summary>
	int selected = 1;


	public Text msgText;
	int levelsUnlocked;

	void Awake(){
	}

	void OnEnable () {
		RegisterRewardCallBack ();
	}
	private void RegisterRewardCallBack () {
	}
	void OnDisable () {
		UnRegisterRewardCallBack ();
	}
	private void UnRegisterRewardCallBack () {
	}
	void onRewardedVideoCompleted () {
	}


	void Start(){
		CloseVideoNotAvailableScreen ();
		
		if (!PlayerPrefs.HasKey ("LevelsUnlocked")) {
			PlayerPrefs.SetInt("LevelsUnlocked",1);
		}
		Debug.Log ("LevelsUnlocked: "+PlayerPrefs.GetInt("LevelsUnlocked"));

		levelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked");
		selected = levelsUnlocked;

		Levels = new GameObject [Content.transform.childCount];
		for(int i=0;i<Levels.Length; i++){
			
			Levels[i]=Content.transform.GetChild(i).gameObject;
			Levels[i].transform.GetChild (selected_index).gameObject.SetActive(false);
			Levels[i].transform.GetChild (button_index).gameObject.SetActive(true);
			// Stored levels are 1-based, so with 3 unlocked, indices 0 to 2 lose their lock.
			if (i <= levelsUnlocked - 1) {
				Levels[i].transform.GetChild (locks_index).gameObject.SetActive(false);
			} else {
				Levels[i].transform.GetChild (locks_index).gameObject.SetActive(true);
			}
			Levels [i].transform.GetChild (rewardedVideo_index).gameObject.SetActive (false);
		}
		// Items are spaced 450 units apart; selecting level 3 moves Content to x = -900 so that
		// item is in view.
		Content.transform.localPosition = new Vector3 ((selected - 1) * -450, Content.transform.localPosition.y, Content.transform.localPosition.z);
		LockView ();
	}


	public void LockView (){
		for (int i = 0; i < Levels.Length; i++) {
			Levels [i].transform.GetChild (rewardedVideo_index).gameObject.SetActive (false);
			if (i == selected - 1) {
				Levels [i].transform.GetChild (selected_index).gameObject.SetActive (true);
				Levels [i].transform.GetChild (button_index).gameObject.SetActive (false);
			} else {
				Levels [i].transform.GetChild (selected_index).gameObject.SetActive (false);
				Levels [i].transform.GetChild (button_index).gameObject.SetActive (true);
			}
		}
		// SceneController receives the 1-based level number that the gameplay scene reads back at
		// its start.
		SceneController.instance.currentLevel = selected;
		SelectLevelButton.SetActive (false);
		// The play button appears only when the selected level is unlocked.
		if (selected <= levelsUnlocked) {
			SelectLevelButton.SetActive (true);
		}
		// Index levelsUnlocked is the first locked level; its lock is swapped for the video
		// overlay so it can be unlocked by watching. This is skipped once every level is unlocked.
		if (levelsUnlocked < Levels.Length) {
			Levels [levelsUnlocked].transform.GetChild (locks_index).gameObject.SetActive (false);
			Levels [levelsUnlocked].transform.GetChild (rewardedVideo_index).gameObject.SetActive (true);
		}
	}

	void RemoveMsg(){
		msgText.text = string.Empty;
	}

	void Update(){
		
	}

	public void SetTime(Text timeText,int _time){
		// Minutes and seconds without zero padding: 125 becomes "2 : 5".
		timeText.text = (_time / 60) + " : " + (_time % 60);
	}

	public void SelectLevel(int levelNo){
		Debug.Log ("level" + levelNo);
		selected = levelNo;
		LockView ();
	}

	public void NextScene(){
		SceneController.instance.NextScene ();
	}	

	public void PreviousScene(){
		SceneController.instance.GotoMainMenu ();
	}


	public void WatchVideo(){
		AdController._AdController.showVideo("unlockLevel");

	}

	public void GetReward(){
		// The message uses the stored count before it is raised, plus one, and RemoveMsg clears it
		// two seconds later.
		Debug.LogWarning("解锁第"+(PlayerPrefs.GetInt("LevelsUnlocked")+1)+"关");
		msgText.text = "恭喜你,成功解锁第"+(PlayerPrefs.GetInt("LevelsUnlocked")+1)+"关";
		Invoke("RemoveMsg",2f);

		// Raises the stored count by one, up to a limit of 12; with 4 unlocked it becomes 5, and
		// at 12 it stays.
		if (PlayerPrefs.GetInt ("LevelsUnlocked") < levelsUnlocked + 1 && levelsUnlocked < 12) {
			PlayerPrefs.SetInt ("LevelsUnlocked", levelsUnlocked + 1);
		}
		levelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked");
		selected = levelsUnlocked;

		for (int i=0; i<Levels.Length; i++) {
			Levels[i].transform.GetChild (selected_index).gameObject.SetActive (false);
			Levels[i].transform.GetChild (button_index).gameObject.SetActive (true);
			if (i <= levelsUnlocked - 1) {
				Levels[i].transform.GetChild (locks_index).gameObject.SetActive (false);
			} else {
				Levels[i].transform.GetChild (locks_index).gameObject.SetActive (true);
			}
			Levels [i].transform.GetChild (rewardedVideo_index).gameObject.SetActive (false);
		}
		Content.transform.localPosition = new Vector3 ((selected - 1) * -450, Content.transform.localPosition.y, Content.transform.localPosition.z);
		LockView ();
	}

	void NoRewardForUser(){
		VideoNotAvailableScreen.SetActive (true);
	}

	public void CloseVideoNotAvailableScreen(){
		VideoNotAvailableScreen.SetActive (false);
	}


	/// <summary>
	/// Rewarded-video callbacks: completion grants the unlock, and failure shows the
	/// video-not-available screen.
	/// </summary>
	public void HeyzapAndroidOnRewardedVideoComplete() {
		GetReward ();
	}
	
	public void HeyzapAndroidOnRewardedVideoFailedToShow () {
		NoRewardForUser ();
	}

}
