using System.Reflection;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// SceneManager.LoadScene only records the pending scene, so the Engine.Frame call is what
    /// builds the level, sends Awake and OnEnable, and then runs the first Start and Update before
    /// any assertion.
    /// </summary>
    static void Play(int level = 1, int vehicle = 0)
    {
        Host.Start();
        SceneController.instance.currentLevel = level;
        SceneController.instance.vehicleNumber = vehicle;
        SceneManager.LoadScene("Level");
        Engine.Frame();
    }

    static void Run(params string[] lines) { foreach (string l in lines) Host.Run(l); }
    static bool On(string path) => Host.Find(path).activeInHierarchy;
    /// <summary>
    /// Both lists are space-separated object paths. Splitting an empty string gives one empty
    /// entry, which the check skips, so Shown("", "X") only asserts that X is hidden. Each path is
    /// also the assertion message, so a failure names the object.
    /// </summary>
    static void Shown(string on, string off = "")
    {
        foreach (string p in on.Split(' ')) if (p != "") Assert.True(On(p), p);
        foreach (string p in off.Split(' ')) if (p != "") Assert.False(On(p), p);
    }
    static string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    static AudioSource Src(string name) => Host.Find(name).GetComponent<AudioSource>();
    static Slider Turn() => Host.Find("TurnSlider").GetComponent<Slider>();
    static Vector3 Car() => Host.Find("LeadCar").transform.position;
    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// With level 5 and vehicle 2, exactly one of the twelve level roots, Environment1 of the three
    /// environments and Train2 of the three trains are expected to be active. The timer should read
    /// 99 right after loading.
    /// </summary>
    [Fact]
    public void LevelStart()
    {
        Play(5, 2);
        for (int i = 1; i <= 12; i++) Assert.Equal(i == 5, On("Level" + i));
        for (int i = 0; i < 3; i++) Assert.Equal(i == 1, On("Environment" + i));
        for (int i = 0; i < 3; i++) Assert.Equal(i == 2, On("Train" + i));
        Shown("Level5/Checkpoint1 HUD Screens Camera0", "Level5/Character1 Level5/Checkpoint2 Camera1");
        Assert.Equal("99", Text("TimerText"));
    }

    [Fact]
    public void Tasks()
    {
        Host.Start();
        // This reaches the level through the menus rather than through Play, so level 1 comes from
        // the menu path. The first ChangeTask should play the Achievement clip and move from
        // checkpoint 1 to checkpoint 2.
        Run("wait 12", "wait 6", "MainMenu Play", "LevelMenu NextScene", "VehicleSelection btnEvents play", "Levels ChangeTask");
        Assert.Equal("Achievement", Src("Sfx").lastOneShot.name);
        Shown("Level1/Checkpoint2", "Level1/Checkpoint1 Level1/Character1");
        Run("Levels ChangeTask");
        // The second task completes level 1 with three stars. It should unlock level 2, set the
        // cash to 6000 and make the activity call for an ad.
        Shown("LevelCompleteScreen Star1 Star2 Star3", "Level1/Checkpoint2");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(3, PlayerPrefs.GetInt("Stars1"));
        Assert.Equal(6000, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Contains("ShowADChangePage", AndroidJavaObject.Calls);
        // The timer text must not change during two more seconds, which shows that the countdown
        // stops once the level is complete.
        string left = Text("TimerText");
        Run("wait 2");
        Assert.Equal(left, Text("TimerText"));
    }

    [Fact]
    public void CompletionRules()
    {
        Play(3);
        PlayerPrefs.SetInt("LevelsUnlocked", 8);
        // After 30 seconds only two stars are expected. LevelsUnlocked stays at 8 because
        // finishing level 3 must not lower a count that is already higher.
        Run("wait 30", "Levels ChangeTask", "Levels ChangeTask");
        Assert.Equal(8, PlayerPrefs.GetInt("LevelsUnlocked"));
        Shown("Star2", "Star3");
        Play(12);
        PlayerPrefs.SetInt("LevelsUnlocked", 12);
        Run("Levels ChangeTask", "Levels ChangeTask");
        // Finishing level 12 shows the last-level screen instead of the usual one and leaves
        // LevelsUnlocked at 12.
        Shown("LastLevelCompleteScreen", "LevelCompleteScreen");
        Assert.Equal(12, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void PauseAndScreens()
    {
        Play();
        // Pausing twice must leave exactly one ad call in the recorded list, while the game
        // freezes and sound effects are muted.
        Run("UI Pause", "UI Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("PauseScreen") && Src("Sfx").mute);
        Assert.Single(AndroidJavaObject.Calls, "ShowADChangePage");
        Run("UI Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("PauseScreen") || Src("Sfx").mute);
        Run("UI Pause", "UI DeactiveScreen PauseScreen", "UI SetGameOverText Crash");
        Shown("", "PauseScreen");
        Assert.Equal("Crash", Text("GameOverText"));
        Run("UI EnableCanvases false");
        Shown("", "HUD Screens UI");
    }

    [Fact]
    public void SceneButtons()
    {
        Play(4);
        // The restart should reset the countdown, so one second after it the timer reads 88 and
        // the five seconds played earlier don't count.
        Run("wait 5", "UI Pause", "UI Restart", "wait 1");
        Assert.Equal("88", Text("TimerText"));
        Run("UI GotoNextLevel");
        Assert.Equal("VehicleSelection", Scene());
        Assert.Equal(5, SceneController.instance.currentLevel);
        Play();
        // Leaving from the pause screen must restore the time scale to 1, or the main menu would
        // run frozen.
        Run("UI Pause", "UI GotoMainMenu");
        Assert.Equal("MainMenu", Scene());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TimeRunsOut()
    {
        Play();
        // After 60.5 seconds of play, the time-reward screen appears and the game freezes at time
        // scale 0. With the scale at 0, Engine.Frame adds no time, so any Invoke or WaitForSeconds
        // stays pending until a reward or dismissal resumes play.
        Run("wait 60.5");
        Shown("TimeRewardedVideoScreen");
        Assert.Equal(0, Time.timeScale);
        Run("UI WatchVideo", "UI GetReward");
        Assert.Contains("showVideo(time)", AndroidJavaObject.Calls);
        Assert.Equal(1, Time.timeScale);
        Shown("", "TimeRewardedVideoScreen");
        // Watching the video should be forwarded to the activity as showVideo(time). After the
        // reward, play resumes with the timer at 74.
        Assert.Equal("74", Text("TimerText"));
    }

    [Fact]
    public void RewardScreens()
    {
        Play();
        Run("wait 60.5", "UI DismissRewardedVideoScreen");
        Shown("TimesUpScreen", "TimeRewardedVideoScreen");
        Assert.Equal("LevelFail", Src("Sfx").lastOneShot.name);
        Play();
        // Waiting 60 seconds stays short of the 60.5 that brought up the time screen in
        // TimeRunsOut. Completing the level then, followed by one more second, must keep that
        // screen hidden and the game running.
        Run("wait 60", "Levels ChangeTask", "Levels ChangeTask", "wait 1");
        Shown("LevelCompleteScreen", "TimeRewardedVideoScreen");
        Assert.Equal(1, Time.timeScale);
        Play();
        Run("UI ShowHealthRewardedVideoScreen", "wait 1");
        Shown("BulletRewardedVideoScreen");
        Run("UI GetHealthReward");
        Assert.Equal(1, Time.timeScale);
        Run("UI ShowHealthRewardedVideoScreen", "wait 1", "UI DismissHealthRewardedVideoScreen");
        // Dismissing the health offer ends in the game-over screen rather than the times-up one,
        // with the game frozen.
        Shown("GameOverScreen", "BulletRewardedVideoScreen TimesUpScreen");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ChangeCamera()
    {
        Play();
        Run("UI ChangeCamera");
        Shown("Camera1", "Camera0");
    }

    [Fact]
    public void Doors()
    {
        Play(1, 2);
        Run("UI OpenTrainDoor");
        Shown("Door1 Door2 CloseDoorButton", "OpenDoorButton");
        Run("UI CloseTrainDoor");
        Shown("OpenDoorButton", "Door1 Door2 CloseDoorButton");
    }

    [Fact]
    public void TrainOnTheTrack()
    {
        Play(1, 1);
        Run("slide SpeedSlider 50", "wait 1");
        // With the speed slider at 50, the lead car should cover about 50 units in one second
        // along the x axis.
        Assert.InRange(Car().x, 45, 55);
        Run("enter LeadCar JunctionTrigger", "enter LeadCar TurnIndicator");
        Shown("LeftTurnImage", "RightTurnImage");
        Run("slide TurnSlider -1", "wait 2");
        // Steering left at the junction should stop the car's x at exactly 100 and carry it into
        // positive z, so the turn branch leaves the straight track at x = 100.
        Assert.True(Car().x == 100 && Car().z > 0);
        Run("exit LeadCar JunctionTrigger");
        // Leaving the junction trigger resets the turn slider to 0 and hides the turn-ahead
        // display.
        Assert.Equal(0, Turn().value);
        Shown("", "TurnAheadUI");
    }

    [Fact]
    public void TurnBranches()
    {
        Play();
        JunctionType j = Host.Find("JunctionTrigger").GetComponent<JunctionType>();
        j.shouldTurn = false;
        j.m_junctionProperties.turn_index = 0;
        Run("enter LeadCar JunctionTrigger", "slide SpeedSlider 50", "wait 3");
        // A junction set not to require a turn, with turn_index 0, should send the car onto the
        // branch with positive z, even without any steering.
        Assert.True(Car().z > 0);
        Play();
        Run("enter LeadCar JunctionTrigger", "exit LeadCar JunctionTrigger", "slide SpeedSlider 50", "wait 3");
        // Entering and then leaving the junction before the car moves should let it run straight
        // on past x = 100.
        Assert.True(Car().x > 100);
        Play();
        Run("enter LeadCar JunctionTrigger", "slide SpeedSlider 50", "wait 3");
        // Driving through a junction that requires a turn, without steering, should end the game
        // with the given message and freeze time.
        Shown("GameOverScreen");
        Assert.Contains("你忘了转弯", Text("GameOverText"));
        Assert.Equal(0, Time.timeScale);
        Play();
        // With the slider at -1, entering the Turn trigger ends the game, whereas SimpleTurn
        // passes the same trigger with the slider at 1.
        Run("slide TurnSlider -1", "enter LeadCar Turn");
        Shown("GameOverScreen");
    }

    [Fact]
    public void SimpleTurn()
    {
        Play();
        Run("enter LeadCar TurnWarning");
        Shown("RightTurnImage", "LeftTurnImage");
        Run("slide TurnSlider 1", "enter LeadCar Turn");
        Shown("", "TurnAheadUI GameOverScreen");
        Run("exit LeadCar Turn", "wait 0.5");
        // After leaving the turn, the slider should still be at 1 after 0.5 seconds and back at 0
        // by 1.1 seconds, so the reset falls between those times.
        Assert.Equal(1, Turn().value);
        Run("wait 0.6");
        Assert.Equal(0, Turn().value);
    }

    [Fact]
    public void CurvyExamples()
    {
        Host.Start();
        CurvySpline s = new GameObject("S").AddComponent<CurvySpline>();
        for (int i = 0; i < 2; i++)
        {
            GameObject cp = new GameObject("P" + i);
            cp.transform.parent = s.transform;
            cp.transform.position = new Vector3(10 * i, 0, 0);
            cp.AddComponent<CurvySplineSegment>();
            // m_Height is private, so reflection sets it: the control point at x = 0 gets height 0
            // and the one at x = 10 gets height 1.
            typeof(HeightMetadata).GetField("m_Height", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cp.AddComponent<HeightMetadata>(), (float)i);
        }
        MDJunctionControl md = Host.Find("P1").AddComponent<MDJunctionControl>();
        MetaDataController m = new GameObject("M").AddComponent<MetaDataController>();
        MotorController motor = new GameObject("Motor").AddComponent<MotorController>();
        m.Spline = motor.Spline = s;
        m.Speed = 10;
        Input.SetAxis("Vertical", 0.5f);
        Run("wait 0.5", "P1 Toggle");
        Vector3 p = m.transform.position;
        // At a speed of 10 for 0.5 seconds, the controller should be about 5 units along the
        // spline. Its y must equal half its x to three decimals.
        Assert.InRange(p.x, 4, 6);
        Assert.Equal(p.x / 2, p.y, 3);
        // With the vertical axis held at 0.5, the motor's speed is expected to reach 15, and the
        // Toggle message on P1 switches its junction on.
        Assert.Equal(15, motor.Speed);
        Assert.True(md.UseJunction);
    }

    [Fact]
    public void GameplaySounds()
    {
        Play();
        SoundManager sound = SoundManager.instance;
        Run("Sound SetHandBrakeSound");
        // Without the pressure brake, the hand-brake call should play nothing.
        Assert.False(Src("Brake").isPlaying);
        sound.isPressureBrake = true;
        Run("Sound SetHandBrakeSound", "wait 0.5", "Sound SetHandBrakeSound", "wait 0.5");
        Assert.Equal("PressureBrake", Src("Brake").lastOneShot.name);
        Assert.False(Src("Brake").isPlaying);
        sound.PlayTrainEngineSound(true, 0.8f);
        sound.PlayTrainEngineSound(false, 0.8f);
        // Turning the engine sound off with 0.8 should leave the pitch at 0.79, checked to four
        // decimals.
        Assert.Equal(0.79f, Src("Engine").pitch, 4);
        foreach (string clip in new[] { "LevelComplete", "LevelFail", "TimesUp" })
        {
            Src("Music").mute = false;
            Run("Sound Set" + clip + "Sound");
            Assert.Equal(clip, Src("Sfx").lastOneShot.name);
            // Each result sound should be the last one-shot on Sfx and should mute the music,
            // which is unmuted again before every round.
            Assert.True(Src("Music").mute);
        }
    }
}
