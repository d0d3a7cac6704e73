/*
 * Sets up and advances the tasks of the level being played. Start takes the 1-based level number
 * from SceneController, locks the matching environment, enables only that level's child object and
 * builds the task list from its children. It then calls ChangeTask to show the first task. Each
 * later ChangeTask call hides the finished task and shows the next one. When all tasks are
 * complete, it unlocks the following level, shows a completion screen, saves stars, adds cash and
 * records the finish time.
 */
using UnityEngine;
public class LevelsController : MonoBehaviour {

	[HideInInspector]
	public Level m_level;
	public int[] EnvNoForEachLevel;
	[HideInInspector]
	public int currentLevel=2;
	public float[] levelTime ;
	int totalLevels {
		get {
			return this.transform.childCount;
		}
	}
	[HideInInspector]
	public bool shouldShowLevelCompleteStars;
	public Timer _timerScript;
	void Start(){
		PlayerPrefs.SetInt ("ShouldShowAd", 1);
		currentLevel = SceneController.instance.currentLevel;
		GameController.instance.LockEnvironment (EnvNoForEachLevel [currentLevel - 1]);
		ActivateLevel ();
	}

	void ActivateLevel(){
		for (int i = 0; i < this.transform.childCount; i++) {
			if(i==currentLevel-1){
				Debug.Log("currentLEvel:"+currentLevel);
				SetTasks(this.transform.GetChild(i).gameObject);
				this.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
				this.transform.GetChild(i).gameObject.SetActive(false);
		}
		ChangeTask ();
	}

	public void SetTasks (GameObject currentLevelObject) {
		// One extra slot holds a trailing Task.none entry after the real tasks.
		m_level.m_Tasks = new Task[currentLevelObject.transform.childCount + 1];
		m_level.m_TaskObjects = new GameObject [currentLevelObject.transform.childCount + 1];
		for (int i = 0; i < currentLevelObject.transform.childCount; i++) {
			m_level.m_TaskObjects [i] = currentLevelObject.transform.GetChild (i).gameObject;
			m_level.m_TaskObjects[i].SetActive(false);
			// A task's type is the first Task value whose name appears in the object's name; with
			// no match, the entry keeps the enum's default value.
			for (int j = 0; j < System.Enum.GetValues(typeof(Task)).Length; j++) {
				if(m_level.m_TaskObjects [i].name.Contains(System.Enum.GetValues(typeof(Task)).GetValue(j).ToString())){
					m_level.m_Tasks[i]=(Task)(System.Enum.GetValues(typeof(Task)).GetValue(j));
					break;
				}
			}
			Debug.Log("m_level.m_Tasks [i]:"+m_level.m_Tasks [i]);
		}
		m_level.m_Tasks [currentLevelObject.transform.childCount] = Task.none;
	}


	public void ChangeTask (){
		LevelsUIManager.instance.EnableCanvases (true);
		Debug.Log ("yo: "+m_level.currentTaskNo);
		// A currentTaskNo of -1 means nothing has been shown yet, so there is no earlier task to
		// hide.
		if (m_level.currentTaskNo != -1 && !m_level.isACharacter) {
			SoundManager.instance.SetAchievementSound();
			m_level.m_TaskObjects [m_level.currentTaskNo].SetActive (false);
		}
		m_level.currentTaskNo++;
		if (!m_level.isACharacter) {
			Debug.Log("HAAAAAAAAWWWWWWWWWWWWWW");
			if (!m_level.areAllTasksComplete) {
				m_level.m_TaskObjects [m_level.currentTaskNo].SetActive (true);
			} else {
				Debug.Log("YAY level completeeeeeee ");

				// Stores currentLevel + 1 as unlocked only if it is higher than the stored value
				// and a next level exists; finishing level 3 of 10 raises a stored 3 to 4.
				if (PlayerPrefs.GetInt ("LevelsUnlocked") < currentLevel + 1 && currentLevel < this.transform.childCount) {
					PlayerPrefs.SetInt ("LevelsUnlocked", currentLevel + 1);
				}
				Debug.Log("lo");

				if(currentLevel== totalLevels ){
					LevelsUIManager.instance.LockScreens(ScreenName.LastLevelCompleteScreen, true);
				}
				else{

					LevelsUIManager.instance.LockScreens(ScreenName.LevelCompleteScreen, false);

				}
				// Stars are shown only for levels before the last one.
				shouldShowLevelCompleteStars= !(currentLevel==totalLevels );
				GameController.instance.GetComponentInChildren<StarController>().SaveStars();
				PlayerPrefs.SetInt("PlayerCash" , PlayerPrefs.GetInt("PlayerCash") + 5000);
				Debug.Log("jababababa");
				_timerScript.SetLevelCompleteTime();
						
						Debug.Log("mojoojojojojojojo");
			}
		} else {
			// While isACharacter is set, the method calls itself, and each call advances
			// currentTaskNo once more.
			ChangeTask ();
		}
	}

	public void RateUs () {
	}


}
