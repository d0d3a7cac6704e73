using UnityEngine;

/// <summary>
/// Rates a finished level by the share of its time left: 3 stars above two thirds, 2 above one
/// third, else 1. The best rating is kept under "Stars" + level.
/// </summary>
public class StarController : MonoBehaviour {

    public GameObject[] Stars;

    public void SaveStars() {
        LevelsController levelController = GameController.instance.m_levelController;
        int level = SceneController.instance.currentLevel;
        float levelTime = levelController.levelTime[level - 1];
        // The UI manager's timer is stopped by the level-complete screen before this is called.
        float timeLeft = levelTime - LevelsUIManager.instance._timerScript.levelCompleteTime;

        int stars = 1;
        if (timeLeft * 3 > levelTime * 2) {
            stars = 3;
        }
        else if (timeLeft * 3 > levelTime) {
            stars = 2;
        }

        if (stars > PlayerPrefs.GetInt("Stars" + level)) {
            PlayerPrefs.SetInt("Stars" + level, stars);
        }

        if (levelController.shouldShowLevelCompleteStars) {
            for (int i = 0; i < Stars.Length; i++) {
                Stars[i].SetActive(i < stars);
            }
        }
    }
}
