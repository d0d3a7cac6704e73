/*
 * Drives the menu scenes through text commands sent to Host, then checks scene objects,
 * PlayerPrefs and the recorded Android calls. Each test starts with Reach, which starts the host
 * and waits through the splash to the main menu before running its own clicks. The helpers read
 * back UI flags, volumes, slider values and fill amounts by object name. Pref returns -1 for a key
 * that was never written, so asserting -1 shows that a step saved nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The rewarded-video completion callback on the level menu. In UnlockCountRules, each send
    /// unlocks and selects one more level.
    /// </summary>
    const string Ad = "LevelMenu HeyzapAndroidOnRewardedVideoComplete";

    /// <summary>
    /// StartTests shows that waits of 12 and then 6 carry the splash scenes through to MainMenu.
    /// </summary>
    static void Reach(params string[] clicks) { Host.Start(); Do("wait 12", "wait 6"); Do(clicks); }
    static void Do(params string[] clicks) { foreach (string c in clicks) Host.Run(c); }
    static void Send(string obj, params string[] msgs) { foreach (string m in msgs) Host.Run(obj + " " + m); }
    static void Shop(params string[] msgs) => Send("VehicleSelection", msgs);
    static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    static bool On(string path) => Host.Find(path).activeSelf;
    static string Text(string name) => Get<Text>(name).text;
    static float Vol(string name) => Get<AudioSource>(name).volume;
    static bool Muted(string name) => Get<AudioSource>(name).mute;
    static float Value(string name) => Get<Slider>(name).value;
    static float Fill(string name) => Get<Image>(name).fillAmount;
    static int Pref(string key) => PlayerPrefs.GetInt(key, -1);
    static int Level => SceneController.instance.currentLevel;
    static string Scene => SceneManager.GetActiveScene().name;
    static string Calls => string.Join(" ", AndroidJavaObject.Calls);
    /// <summary>
    /// Builds a short code from the Lock, Selected and Video children of a level entry. A locked,
    /// selected entry reads "LS", an entry showing only its video badge reads "V", and "" means
    /// none of them is active.
    /// </summary>
    static string Entry(int n) => (On($"Level{n}/Lock") ? "L" : "") + (On($"Level{n}/Selected") ? "S" : "") + (On($"Level{n}/Video") ? "V" : "");

    [Fact]
    public void MainMenu()
    {
        Reach("MainMenu Settings false");
        Assert.True(On("SettingScreen"));
        Send("MainMenu", "Settings true", "ShowOptionsPanel");
        Animator panel = Get<Animator>("OptionsPanel");
        Assert.Equal((false, false), (On("SettingScreen"), panel.GetBool("ShouldOpen")));
        Host.Find("ExitScreen").SetActive(true);
        Send("MainMenu", "ShowOptionsPanel", "DontExit", "Exit", "DoExit", "Privacy", "Game1", "Game2", "Game3");
        // The second ShowOptionsPanel sets ShouldOpen back to true, and DontExit hides the exit
        // screen. Calls lists the Android calls in order.
        Assert.Equal((true, false, "popGift exit exit Privacy Game1 Game2 Game3"), (panel.GetBool("ShouldOpen"), On("ExitScreen"), Calls));
        Do("MainMenu Play");
        Assert.Equal("LevelMenu", Scene);
    }

    [Fact]
    public void SoundSettings()
    {
        Reach();
        Assert.Equal((1f, 1f, 0.8f, 0.5f), (Value("SoundsSlider"), Value("MusicSlider"), Vol("ButtonSound"), Vol("MenuMusic")));
        Do("slide SoundsSlider 0.5", "slide MusicSlider 0.4");
        // The sliders scale fixed bases: 0.8 × 0.5 = 0.4 for buttons and 0.5 × 0.4 = 0.2 for
        // music. The raw slider values are what gets saved.
        Assert.Equal((0.5f, 0.4f, 0.4f, 0.2f), (PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetFloat("MusicVolume"), Vol("ButtonSound"), Vol("MenuMusic")));
        Send("SoundManager", "TurnOffSounds", "TurnOnMusic");
        // TurnOnMusic restores the 0.5 music base and ignores the 0.4 slider.
        Assert.Equal((0f, 0.5f), (Vol("ButtonSound"), Vol("MenuMusic")));
        Send("SoundManager", "TurnOnSounds", "TurnOffMusic", "MuteSounds true", "MuteMusicSounds true");
        Assert.Equal((0.8f, 0f, true, true), (Vol("ButtonSound"), Vol("MenuMusic"), Muted("ButtonSound"), Muted("MenuMusic")));
        Do("slide SoundsSlider 0.5", "MainMenu Play", "LevelMenu PreviousScene");
        // After a round trip through the level menu, the sliders are rebuilt from saved values.
        // Music reads 0 after TurnOffMusic.
        Assert.Equal((0.5f, 0f, 0.4f), (Value("SoundsSlider"), Value("MusicSlider"), Vol("ButtonSound")));
    }

    [Fact]
    public void LevelMenu()
    {
        Reach("MainMenu Play");
        Assert.Equal(("S", "V", "L", true), (Entry(1), Entry(2), Entry(3), On("PlayButton")));
        Send("LevelMenu", "SelectLevel 3", "WatchVideo", "HeyzapAndroidOnRewardedVideoFailedToShow");
        // Selecting locked level 3 still sets currentLevel to 3 and clears level 1's selection,
        // but it hides Play.
        Assert.Equal(("", "LS", 3, false, true), (Entry(1), Entry(3), Level, On("PlayButton"), On("VideoNotAvailableScreen")));
        // 125 seconds is shown as unpadded minutes and seconds, "2 : 5".
        Get<LevelMenuController>("LevelMenu").SetTime(Get<Text>("Message"), 125);
        Do("LevelMenu CloseVideoNotAvailableScreen");
        Assert.Equal(("2 : 5", false, "popGift showVideo(unlockLevel)"), (Text("Message"), On("VideoNotAvailableScreen"), Calls));
        Do("LevelMenu PreviousScene");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void UnlockCountRules()
    {
        Reach("MainMenu Play", Ad);
        Assert.Equal((2, "S", "V", "恭喜你,成功解锁第2关"), (Level, Entry(2), Entry(3), Text("Message")));
        Do(Ad, Ad, Ad, Ad, Ad, Ad, Ad, "LevelMenu PreviousScene");
        // Seven more videos raise the unlocked count from 2 to 9. Open world mode is still
        // unwritten at that count.
        Assert.Equal((9, -1), (Pref("LevelsUnlocked"), Pref("hasOpenWorldMode")));
        Do("MainMenu Play", Ad, "LevelMenu PreviousScene");
        // The tenth unlock writes hasOpenWorldMode as 1.
        Assert.Equal(1, Pref("hasOpenWorldMode"));
        Do("MainMenu Play", Ad, Ad, Ad);
        Assert.Equal((12, 12, "S"), (Pref("LevelsUnlocked"), Level, Entry(12)));
    }

    [Fact]
    public void VehicleShop()
    {
        Reach("MainMenu Play", "LevelMenu NextScene", "VehicleSelection btnEvents back");
        Assert.Equal("LevelMenu", Scene);
        Do("LevelMenu NextScene", "VehicleSelection vehicleBtnAction 1", "wait 2");
        // The first visit seeds 1000 cash and ownership of vehicle 0. Vehicle 1 costs 5000, so
        // Play stays hidden until it is bought.
        Assert.Equal(("1000", 1, "5000", false), (Text("YourCash"), Pref("Vehicle0"), Text("VehiclePrice"), On("PlayButton")));
        Assert.Equal((0.5f, 0.6f, 0.7f, 0.5f), (Fill("Acceleration"), Fill("Power"), Fill("Braking"), Fill("Suspension")));
        Assert.Equal((10f, true), (Host.Find("MainCamera").transform.position.x, Host.Find("Panel").transform.localPosition.x < -590));
        Shop("GetCashReward", "btnEvents buy", "btnEvents play");
        // The reward adds 20000 to 1000, and buying vehicle 1 for 5000 leaves 16000.
        Assert.Equal((16000, 1, 1, 1, "Level"), (Pref("PlayerCash"), Pref("Vehicle1"), Pref("currentVehicle"), SceneController.instance.vehicleNumber, Scene));
    }

    [Fact]
    public void VehicleBuyRules()
    {
        Reach("MainMenu Play", "LevelMenu NextScene", "VehicleSelection vehicleBtnAction 1", "VehicleSelection btnEvents buy");
        Assert.Equal((true, -1), (On("NotEnoughCashScreen"), Pref("Vehicle1")));
        Shop("CloseNotEnoughCashScreen", "GetCashReward");
        Assert.Equal((false, "恭喜你,获得20000金币!"), (On("NotEnoughCashScreen"), Text("Message")));
        Shop("GetCashReward", "vehicleBtnAction 2", "btnEvents buy");
        // Two rewards give 1000 + 2 × 20000 = 41000. Vehicle 2 is still refused while vehicle 1 is
        // unowned, and no cash is spent.
        Assert.Equal(("请按顺序解锁车辆", true, 41000, -1), (Text("Message"), On("UnlockPreviousPanel"), Pref("PlayerCash"), Pref("Vehicle2")));
        Shop("btnEvents cross", "watchVideoToUnlockVehicle 1", "VideoGetCoins", "NoCashRewardForUser");
        Assert.Equal((false, true, "popGift showVideo(coin)"), (On("UnlockPreviousPanel"), On("VideoNotAvailableScreen"), Calls));
        Do("wait 2");
        Shop("CloseVideoNotAvailableScreen", "NoVehicleRewardForUser", "GetVehicleReward", "vehicleBtnAction 2", "btnEvents buy");
        // NoVehicleRewardForUser reopens the not-available screen. Buying vehicle 2 drops cash
        // from 41000 to 21000 and hides the unlock-all button.
        Assert.Equal((true, 21000, 1, 1, false), (On("VideoNotAvailableScreen"), Pref("PlayerCash"), Pref("Vehicle2"), Pref("UnlockVehicles"), On("UnlockAllButton")));
        Assert.Equal("", Text("Message"));
    }

    [Fact]
    public void GiftPack()
    {
        Reach("Gift fenfadaoju");
        // Before any vehicle screen is visited, the gift writes no cash.
        Assert.Equal(-1, Pref("PlayerCash"));
        Do("MainMenu Play", "LevelMenu NextScene", "VehicleSelection btnEvents back", "LevelMenu PreviousScene", "Gift ShowGiftDialog");
        Transform canvas = Host.Find("Canvas").transform;
        // A sibling added after ShowGiftDialog lets the check after 0.02 prove that the dialog is
        // moved to the last, topmost child after a delay.
        new GameObject("Later").transform.parent = canvas;
        Do("wait 0.02");
        Assert.Equal(("GiftDialog", true), (canvas.GetChild(canvas.childCount - 1).name, On("GiftDialog")));
        Do("Gift HideGiftDialog");
        // The 1000 comes from the earlier vehicle screen visit.
        Assert.Equal((false, 1000, "popGift popGift jifei"), (On("GiftDialog"), Pref("PlayerCash"), Calls));
        Do("Gift fenfadaoju");
        // The gift adds 20000 to that 1000.
        Assert.Equal(21000, Pref("PlayerCash"));
    }
}
