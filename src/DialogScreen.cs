/*
 * Names the level's dialog screens and pairs each name with its screen object; none gets no
 * screen.
 */
using UnityEngine;

public enum ScreenName {
    none,
    GameOverScreen,
    LevelCompleteScreen,
    LastLevelCompleteScreen,
    TimesUpScreen,
    PauseScreen,
    TimeRewardedVideoScreen,
    BulletRewardedVideoScreen
}

[System.Serializable]
public class DialogScreen {

    public ScreenName _ScreenName;
    public GameObject ScreenObject;
}
