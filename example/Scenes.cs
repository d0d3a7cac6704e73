/*
 * Registers six scene builders with Engine, Splash first and Level last; each builder creates
 * named objects, adds components and fills their fields directly. SceneController and AdController
 * exist only in Splash, so Level, whose GameController.Awake reads SceneController.instance, needs
 * Splash to have loaded earlier. Obj creates every object, active and at the root unless told
 * otherwise, and the other helpers build on it.
 */
using System;
using System.Linq;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, built in code as the scene files would hold them. Art and
/// sound are blank placeholders: named objects, empty clips.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Splash", () =>
        {
            // Splash holds the two objects that keep themselves across scene loads; loading Splash
            // again makes copies that destroy themselves in Awake.
            Add<Splash>("Splash");
            Add<SceneController>("SceneController");
            Add<AdController>("AdController");
        });
        Engine.AddScene("Sample", () => Add<SplashController>("Sample"));
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelMenu", LevelMenu);
        Engine.AddScene("VehicleSelection", VehicleShop);
        Engine.AddScene("Level", Level);
    }

    static void MainMenu()
    {
        GameObject canvas = Obj("Canvas");
        MainMenuController menu = Add<MainMenuController>("MainMenu");
        menu.SettingScreen = Obj("SettingScreen", canvas);
        menu.ExitScreen = Obj("ExitScreen", canvas);
        menu.RemoveAdsButton = Obj("RemoveAdsButton", canvas);
        menu.UnlockAllButton = Obj("UnlockAllButton", canvas);
        menu.OptionsPanel = Add<Animator>("OptionsPanel", canvas).gameObject;
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.SoundsSlider = Add<Slider>("SoundsSlider", menu.SettingScreen).gameObject;
        sound.MusicSlider = Add<Slider>("MusicSlider", menu.SettingScreen).gameObject;
        // Each slider change calls the matching SoundManager handler; the new value v is not
        // passed on.
        sound.SoundsSlider.GetComponent<Slider>().onValueChanged = v => sound.OnSoundValueChanged();
        sound.MusicSlider.GetComponent<Slider>().onValueChanged = v => sound.OnMusicValueChanged();
        Track(sound, "ButtonSound", false, 0.8f);
        Track(sound, "MenuMusic", true, 0.5f);
        Add<gameGift>("Gift").giftDialog = Obj("GiftDialog", canvas, false);
    }

    static void LevelMenu()
    {
        LevelMenuController menu = Add<LevelMenuController>("LevelMenu");
        // Content is a root object. Each of the entries Level1 to Level12 under it gets Button,
        // Selected, Lock and Video children, so Host paths like Level1/Lock reach them.
        menu.Content = Obj("Content");
        for (int i = 1; i <= 12; i++) Children(Obj("Level" + i, menu.Content), "Button", "Selected", "Lock", "Video");
        menu.SelectLevelButton = Obj("PlayButton");
        menu.VideoNotAvailableScreen = Obj("VideoNotAvailableScreen");
        menu.msgText = Add<Text>("Message");
    }

    static void VehicleShop()
    {
        VehicleSelection shop = Add<VehicleSelection>("VehicleSelection");
        shop.your_cash = Add<Text>("YourCash");
        shop.vehicle_cash = Add<Text>("VehiclePrice");
        shop.acceleration = Add<Image>("Acceleration");
        shop.power = Add<Image>("Power");
        shop.braking = Add<Image>("Braking");
        shop.suspension = Add<Image>("Suspension");
        shop.slider = Obj("Panel");
        Add<Text>("Price", shop.slider);
        Children(shop.slider, "BuyButton", "PlayButton");
        shop.main_camera = Obj("MainCamera");
        shop.unlock_previous_panel = Obj("UnlockPreviousPanel", null, false);
        // The three prices and slider positions sit beside three specifications, images and
        // models: entry 1 is 5000 and -600, entry 2 is 20000 and -1200, with positions stepping
        // 600 lower each time.
        shop.set_vehicle_cash = new[] { 0, 5000, 20000 };
        shop.slider_position = new[] { 0f, -600f, -1200f };
        shop.vehicle_specification = new VehicleSpecification[3];
        shop.vehicles_images = new GameObject[3];
        shop.vehicles3d = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Ratings rise by 0.2 per vehicle, or 0.3 for suspension, and stay within 0 to 1;
            // vehicle 2 gets 0.7, 0.8, 0.9 and 0.8.
            shop.vehicle_specification[i] = new VehicleSpecification { acceleration = 0.3f + 0.2f * i, power = 0.4f + 0.2f * i, braking = 0.5f + 0.2f * i, suspension = 0.2f + 0.3f * i };
            shop.vehicles_images[i] = Obj("VehicleImage" + i);
            Children(shop.vehicles_images[i], "Selected", "Lock");
            shop.vehicles3d[i] = Obj("Vehicle" + i);
            shop.vehicles3d[i].transform.position = new Vector3(10 * i, 0, 0);
        }
        shop.VideoNotAvailableScreen = Obj("VideoNotAvailableScreen");
        shop.NotEnoughCashScreen = Obj("NotEnoughCashScreen");
        shop.UnlockAllVehiclesButton = Obj("UnlockAllButton");
        shop.msgText = Add<Text>("Message");
        Add<EventSystem>("EventSystem");
    }

    static void Level()
    {
        GameController game = Add<GameController>("GameController");
        StarController stars = game.gameObject.AddComponent<StarController>();
        game.m_environments = Enumerable.Range(0, 3).Select(i => Obj("Environment" + i)).ToArray();
        LevelsController levels = game.m_levelController = Add<LevelsController>("Levels");
        // Every level gets the same three task objects in this order: Checkpoint1, Character1,
        // Checkpoint2.
        for (int i = 1; i <= 12; i++) Children(Obj("Level" + i, levels.gameObject), "Checkpoint1", "Character1", "Checkpoint2");
        // The values cycle through the three environments, so levels 1, 4, 7 and 10 get 0, level 2
        // gets 1 and level 3 gets 2.
        levels.EnvNoForEachLevel = Enumerable.Range(0, 12).Select(i => i % 3).ToArray();
        // Times run 60, 70 and so on up to 170 seconds. Timer and StarController read entry
        // currentLevel - 1, so level 3 gets 80 seconds, and all 12 entries are needed.
        levels.levelTime = Enumerable.Range(0, 12).Select(i => 60f + 10 * i).ToArray();
        game.m_VehicleCameraController = Add<VehicleCameraController>("Cameras");
        game.m_VehicleCameraController.CameraViews = Children(game.m_VehicleCameraController.gameObject, "Camera0", "Camera1");

        GameObject hud = Obj("HUD"), screens = Obj("Screens");
        LevelsUIManager ui = Add<LevelsUIManager>("UI");
        ui.Canvases = new[] { hud, screens };
        // Skip(1) drops none, the first value GetValues returns, so each of the seven other names
        // gets an inactive object under Screens, named after the value.
        ui.Screens = Enum.GetValues<ScreenName>().Skip(1).Select(n => new DialogScreen { _ScreenName = n, ScreenObject = Obj(n.ToString(), screens, false) }).ToArray();
        // The stars are children of the level-complete screen's object, so they show only while
        // that screen is active.
        stars.Stars = Children(ui.getScreenObject(ScreenName.LevelCompleteScreen), "Star1", "Star2", "Star3");
        ui.GameOverText = Add<Text>("GameOverText", ui.getScreenObject(ScreenName.GameOverScreen)).gameObject;
        ui.speedSlider = Add<Slider>("SpeedSlider", hud);
        ui.turnSlider = Add<Slider>("TurnSlider", hud);
        ui.YourSpeedUI = Obj("YourSpeedUI", hud);
        ui.PlayerUI = Obj("PlayerUI", hud);
        ui.OpenDoorButton = Obj("OpenDoorButton", hud);
        // The close-door button starts hidden and the open one shown, matching the doors that
        // Train leaves closed.
        ui.CloseDoorButton = Obj("CloseDoorButton", hud, false);
        ui.TurnAheadUI = Obj("TurnAheadUI", hud);
        ui.LeftTurnImage = Obj("LeftTurnImage", ui.TurnAheadUI);
        ui.RightTurnImage = Obj("RightTurnImage", ui.TurnAheadUI);
        ui.SlowDownUI = Obj("SlowDownUI", hud, false);
        ui.giftDialog = Obj("GiftDialog", screens, false);
        // One Timer serves both the UI manager and the levels controller; its text sits on the
        // HUD.
        ui._timerScript = levels._timerScript = Add<Timer>("Timer");
        levels._timerScript.timerText = Add<Text>("TimerText", hud);

        SoundManager sound = Add<SoundManager>("Sound");
        sound.AchievementSound = Clip("Achievement");
        sound.LevelCompleteClip = Clip("LevelComplete");
        sound.LevelFailClip = Clip("LevelFail");
        sound.TimesUpClip = Clip("TimesUp");
        sound.PressureBrakeClip = Clip("PressureBrake");
        sound.SoundAudioSource = Track(sound, "Sfx");
        sound.MusicAudioSource = Track(sound, "Music", true);
        sound.PressureBrakeAudioSource = Track(sound, "Brake");
        sound.TrainEngineAudioSource = Track(sound, "Engine");
        sound.TrafficAmbiance = Track(sound, "Traffic");

        // The track splits at its end: straight on, or a left branch.
        CurvySpline track = Spline("Track", new Vector3(0, 0, 0), new Vector3(100, 0, 0));
        CurvySpline straight = Spline("Straight", new Vector3(100, 0, 0), new Vector3(200, 0, 0));
        // Branch runs along +z from the junction, which in Unity's left-handed axes is to the left
        // of a train moving along +x on Track.
        CurvySpline branch = Spline("Branch", new Vector3(100, 0, 0), new Vector3(100, 0, 100));
        // The connection keeps the order given: Track's end point, then Straight's and Branch's
        // start points, all at (100, 0, 0).
        Add<CurvyConnection>("Junction").Add(track.ControlPoints[1], straight.ControlPoints[0], branch.ControlPoints[0]);
        // All three trains start on Track, and GameController.Awake then leaves only the chosen
        // one active.
        game.m_vehicles = Enumerable.Range(0, 3).Select(i => Train("Train" + i, track)).ToArray();

        JunctionType junction = Add<JunctionType>("JunctionTrigger");
        // The Collider lets Host's enter and exit commands pass this trigger; JunctionType itself
        // only holds data.
        junction.gameObject.AddComponent<Collider>();
        junction.shouldTurn = true;
        junction.m_junctionProperties.m_turnDirection = TurnDirection.left;
        junction.m_junctionProperties.turn_index = 1;
        Add<Collider>("TurnIndicator", junction.gameObject).tag = "TurnIndicator";
        TurnType turn = Add<TurnType>("Turn");
        turn.gameObject.AddComponent<Collider>();
        turn.m_turnDirection = TurnDirection.right;
        Add<Collider>("TurnWarning", turn.gameObject).tag = "SimpleTurn";
    }

    static GameObject Train(string name, CurvySpline spline)
    {
        TrainInputController train = Add<TrainInputController>(name);
        GameObject car = Obj("LeadCar", train.gameObject);
        // The spline controller, JunctionController and SimpleTurnController share the LeadCar
        // child, where TrainInputController.Start finds them with GetComponentInChildren.
        SplineController controller = car.AddComponent<SplineController>();
        controller.Spline = spline;
        car.AddComponent<JunctionController>();
        car.AddComponent<SimpleTurnController>();
        train.m_SplineControllers = new[] { controller };
        train.m_Doors = Children(car, "Door1", "Door2");
        foreach (GameObject door in train.m_Doors) door.SetActive(false);
        return train.gameObject;
    }

    static CurvySpline Spline(string name, params Vector3[] points)
    {
        CurvySpline spline = Add<CurvySpline>(name);
        // The "0000" format pads the index, giving CP0000, CP0001 and so on. Child order, not the
        // name, sets the order in CurvySpline.ControlPoints, and the positions are world
        // positions.
        for (int i = 0; i < points.Length; i++) Add<CurvySplineSegment>("CP" + i.ToString("0000"), spline.gameObject).transform.position = points[i];
        return spline;
    }

    static AudioSource Track(SoundManager sound, string name, bool music = false, float maxVolume = 1)
    {
        SoundConfig config = new SoundConfig { m_AudioSource = Add<AudioSource>(name, sound.gameObject), maxVolume = maxVolume };
        // Append builds a new array, so the music array is replaced rather than grown, while the
        // effect list is added to directly.
        if (music) sound._MusicAudioSources = sound._MusicAudioSources.Append(config).ToArray();
        else sound._AudioSources.Add(config);
        return config.m_AudioSource;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name, length = 1 };
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject[] Children(GameObject parent, params string[] names)
    {
        return names.Select(n => Obj(n, parent)).ToArray();
    }
}
