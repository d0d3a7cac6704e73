using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down to LevelTime, a deadline on Time.timeSinceLevelLoad. Running out offers the time
/// reward video once, until GetReward clears TimesUp.
/// </summary>
public class Timer : MonoBehaviour {

    public float LevelTime;
    public bool TimesUp;
    public Text timerText;
    [HideInInspector]
    public float levelCompleteTime;
    bool isStopped;

    void Start() {
        LevelTime = GameController.instance.m_levelController.levelTime[SceneController.instance.currentLevel - 1];
    }

    void Update() {
        if (isStopped) {
            return;
        }
        float timeLeft = Mathf.Max(0, LevelTime - Time.timeSinceLevelLoad);
        timerText.text = ((int)timeLeft).ToString();
        if (timeLeft <= 0 && !TimesUp) {
            TimesUp = true;
            LevelsUIManager.instance.ShowTimeRewardedVideoScreen();
        }
    }

    public void SetLevelCompleteTime() {
        isStopped = true;
        levelCompleteTime = Time.timeSinceLevelLoad;
    }
}
