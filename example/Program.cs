// The example host: does the engine's part for the scripts of src/. It builds scene 0 (menu) and
// scene 1 (level) in code, as a scene's inspector would set them, runs frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Host
{
    /// <summary>
    /// Car n owns missions MissionsPerCar*n to MissionsPerCar*(n+1)-1, so car 1 owns missions 5 to
    /// 9. The level scene builds Cars*MissionsPerCar = 15 mission objects.
    /// </summary>
    const int Cars = 3, MissionsPerCar = 5;
    /// <summary>
    /// Indexed by car number in each BuyYes listener, so it needs at least Cars entries; car 2's
    /// BuyYes passes 1000.
    /// </summary>
    static readonly int[] Prices = { 300, 600, 1000 };
    /// <summary>
    /// Filled while a scene is built and read only by Show. Menu and Level clear both lists first,
    /// because a load replaces the engine's object list and the old scene's objects would otherwise
    /// still be printed.
    /// </summary>
    static readonly List<GameObject> panels = new List<GameObject>(), watched = new List<GameObject>();

    public static void Main()
    {
        // The menu scene is built, awoken and started before the first command is read.
        Boot();
        // Reading stops at end of input, or once a script calls Application.Quit, which sets
        // quitRequested.
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>A new run of the game: empty PlayerPrefs, no ads counted, scene 0 loaded and started.</summary>
    public static void Boot()
    {
        // All of this state is static, so Boot clears it before it can run a second, fresh game in
        // the same process.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quitRequested = false;
        Application.bundleIdentifier = "com.example.parking";
        Application.companyName = "ExampleStudio";
        admob_mannager.Instance = new admob_mannager();
        // Register only maps a build index to its builder. LoadScene(0) just marks the scene as
        // pending, and the first frame of Step builds it before running the scripts.
        Engine.Register(0, Menu);
        Engine.Register(1, Level);
        SceneManager.LoadScene(0);
        Step();
    }

    public static void Do(string line)
    {
        // RemoveEmptyEntries makes doubled spaces harmless and turns a blank line into no words.
        // FirstOrDefault then gives null, and that case returns without printing anything.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // For a one-word command the name is empty, so "click" alone prints "no button ".
        string name = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case null: return;
            case "click": Click(name); break;
            // The value is parsed with the invariant culture, so the decimal separator is '.', as
            // in "slide MusicSlider 0.5".
            case "slide": Slide(name, float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "drive": Drive(name); break;
            // Run turns seconds into whole frames: 1 second at 0.02 per frame is 50 frames. It
            // bypasses Step, so a scene loaded in the last frame is built and awoken but not
            // started until the next command's frame.
            case "wait": Engine.Run(float.Parse(name, CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click NAME, slide NAME VALUE, drive NAME, wait SECONDS, show"); break;
        }
    }

    // An action takes one frame; when it loads a scene, one more frame starts the new scene.
    static void Step()
    {
        // Only one extra frame runs. If a Start in that frame asks for yet another scene, that
        // scene is built but waits for the next command to start.
        if (Engine.Frame()) Engine.Frame();
    }

    static void Click(string name)
    {
        // Hidden buttons are kept as candidates so the message can tell a hidden button from a
        // missing one. Names repeat across panels, for example BuyYes in all three BuyPanels, so
        // an active one is preferred.
        var buttons = Engine.Objects.Where(o => o.name == name && o.GetComponent<Button>() != null).ToList();
        var button = (buttons.FirstOrDefault(o => o.activeInHierarchy) ?? buttons.FirstOrDefault())?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no button " + name);
        else if (!button.gameObject.activeInHierarchy) Console.WriteLine(name + " is not active");
        else if (!button.interactable) Console.WriteLine(name + " is not interactable");
        else
        {
            // This calls the listeners that Press added; a mission button's single listener makes
            // three calls.
            button.onClick.Invoke();
            Step();
        }
    }

    static void Slide(string name, float value)
    {
        // Find returns only active objects, so a slider whose settings panel is hidden is reported
        // as missing.
        var slider = GameObject.Find(name)?.GetComponent<Slider>();
        if (slider == null) Console.WriteLine("no active slider " + name);
        else
        {
            slider.value = value;
            Step();
        }
    }

    static void Drive(string name)
    {
        // This takes the first active object tagged vehical. Every mission holds one such vehicle,
        // so only one under an active mission can be found.
        GameObject vehicle = GameObject.FindGameObjectWithTag("vehical"), target = GameObject.Find(name);
        if (vehicle == null || target == null) Console.WriteLine("no active vehicle or no active " + name);
        else if (vehicle.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll) Console.WriteLine("the vehicle is frozen");
        else
        {
            // Driving is a teleport. The trailer is a child holding its offset relative to the
            // vehicle, so it moves along. On a ParkPoint at (0, 0.05, 70) the vehicle goes to (0,
            // 1.05, 70); its box spans 0.55 to 1.55 in y and does not overlap the 0.1-high mark.
            vehicle.transform.position = target.transform.position + (target.tag == "ParkPoint" ? Vector3.up : Vector3.zero);
            Step();
        }
    }

    static void Show()
    {
        var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine("scene " + Engine.loadedScene);
        // A scale other than 1 is shown, so LevelClearPanel reads "scale (0, 0, 0)" until
        // something scales it up.
        Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy)
            .Select(p => p.name + (p.transform.localScale.x == 1 ? "" : " scale " + p.transform.localScale))));
        Console.WriteLine("buttons: " + string.Join(", ", active.Select(o => o.GetComponent<Button>()).Where(b => b != null)
            .Select(b => b.gameObject.name + (b.interactable ? "" : " (off)"))));
        foreach (var o in active)
        {
            // A single object can print up to three lines, one for each of these component types
            // it carries.
            if (o.GetComponent<Text>() is Text text) Console.WriteLine($"text {o.name}: {text.text}");
            if (o.GetComponent<Slider>() is Slider slider) Console.WriteLine($"slider {o.name}: {slider.value}");
            if (o.GetComponent<AudioSource>() is AudioSource audio) Console.WriteLine($"volume {o.name}: {audio.volume}");
        }
        Console.WriteLine("materials: " + string.Join(", ", active.Where(o => o.GetComponent<MeshRenderer>() != null)
            .Select(o => o.name + " " + o.GetComponent<MeshRenderer>().materials[0].name)));
        var vehicle = GameObject.FindGameObjectWithTag("vehical");
        if (vehicle != null)
            Console.WriteLine($"vehicle {vehicle.transform.parent.gameObject.name} at {vehicle.transform.position}, {vehicle.GetComponent<Rigidbody>().constraints}; " +
                $"park bar {GameObject.Find("ParkBar")?.GetComponent<Image>().fillAmount ?? 0}");
        // Watched objects are listed even when inactive, and are marked (hidden) instead of being
        // left out.
        Console.WriteLine("objects: " + string.Join(", ", watched.Select(o => $"{o.name}{(o.activeInHierarchy ? "" : " (hidden)")} at {o.transform.position} turned {o.transform.eulerAngles}")));
        Console.WriteLine($"ads: banner {admob_mannager.Instance.banners}, interstitial {admob_mannager.Instance.interstitials}");
        // PlayerPrefs.All is sorted by key, so the prefs print in a stable order.
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }

    // Scene building: one GameObject per inspector field, blank placeholders for art and sound.
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        // The parent is set before any position, so the object first sits exactly at its parent's
        // world position. Body then assigns a world position, which is stored relative to that
        // parent.
        made.transform.parent = parent?.transform;
        // An object built inactive gets no Awake or Start until it and its parents are active.
        made.SetActive(active);
        return made;
    }

    static GameObject Panel(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var panel = Make(name, parent, tag, active);
        panels.Add(panel);
        return panel;
    }

    static GameObject Press(string name, GameObject parent, Action onClick, string tag = "Untagged")
    {
        var made = Make(name, parent, tag);
        // Each Press adds exactly one listener; buttons that need several calls wrap them in one
        // lambda.
        made.AddComponent<Button>().onClick.AddListener(onClick);
        return made;
    }

    static GameObject Label(string name, GameObject parent = null, string tag = "Untagged")
    {
        var made = Make(name, parent, tag);
        made.AddComponent<Text>();
        return made;
    }

    static AudioSource Audio(string name, string tag = "Untagged") => Make(name, null, tag).AddComponent<AudioSource>();
    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Each call makes a new one-element array. Within a mission the vehicle's two scripts share
    /// one array, but each mission gets its own.
    /// </summary>
    static Material[] Paint(string name) => new[] { new Material { name = name } };

    static Slider Slider(string name, GameObject parent)
    {
        var made = Make(name, parent);
        return made.AddComponent<Slider>();
    }

    static GameObject Body(string name, GameObject parent, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var made = Make(name, parent, tag);
        made.transform.position = position;
        // The physics treats this collider as a box of the given size centred on the object's
        // position.
        var collider = made.AddComponent<Collider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return made;
    }

    static void Menu()
    {
        panels.Clear();
        watched.Clear();
        var menu = Make("Menu");
        var selection = menu.AddComponent<MissionSelection>();
        var manager = menu.AddComponent<MainMenuManager>();
        // Both menu scripts share this single AudioSource, and also the one clip assigned below.
        selection.Sound = manager.ButtonSound = Audio("ButtonSound");
        manager.Sound = Audio("Music");
        selection.Button_Click = manager.ButtonClick = Clip("ButtonClick");
        // No script field points at this label, so only a lookup by its CoinsText tag or its name
        // can reach it.
        Label("Coins", null, "CoinsText");

        var camera = Make("ShowCam");
        camera.AddComponent<SmoothFollow>();
        manager.ShowCam = camera;
        watched.Add(camera);
        manager.CarPositions = Enumerable.Range(0, Cars).Select(n => Make("Car" + n).transform).ToArray();
        // The cars stand 10 apart on x: Car0 at (0, 0, 0), Car1 at (10, 0, 0) and Car2 at (20, 0,
        // 0).
        for (int n = 0; n < Cars; n++) manager.CarPositions[n].position = new Vector3(10 * n, 0, 0);
        // Only CarImg0 starts active.
        manager.CarImgs = Enumerable.Range(0, Cars).Select(n => Make("CarImg" + n, null, "Untagged", n == 0)).ToArray();
        watched.AddRange(manager.CarImgs);

        var start = selection.StartPannel = Panel("StartPanel");
        Press("StartPlayButton", start, selection.StartPlayButton);
        Press("SettingButton", start, selection.SettingButton);
        Press("ShareButton", start, selection.share);
        Press("MoreGamesButton", start, selection.MoreGames);
        Press("RateUsButton", start, selection.RateUs);
        Press("QuitButton", start, selection.QuitButton);
        Press("BuyCoinsStartButton", start, selection.BuyCoinsPanneStartOn);
        selection.BuyCoinsPannel_Start = Panel("BuyCoinsStartPanel");
        Press("BuyCoinsStartClose", selection.BuyCoinsPannel_Start, selection.BuyCoinsPanneStartOff);

        var settings = selection.SoundPannel = Panel("SettingsPanel");
        manager.MusicSlider = Slider("MusicSlider", settings);
        manager.SoundSlider = Slider("SoundSlider", settings);
        Press("SettingOkButton", settings, selection.SettingPannelOkButon);

        var garage = selection.MainGaragePannel = Panel("MainGaragePanel");
        selection.MainGaragBackButon = Press("GarageBackButton", garage, selection.MainGaragBackButton);
        Press("NextCar", garage, manager.increasing);
        Press("PrevCar", garage, manager.decreasing);
        Press("BuyCoinsButton", garage, selection.BuyCoinsPannelOn);
        selection.BuyCoinsPannel = Panel("BuyCoinsPanel");
        Press("BuyCoinsClose", selection.BuyCoinsPannel, selection.BuyCoinsPannelOff);

        // The buy panels sit in one holder tagged BuyPannel, the one that MissionSelection.Start finds.
        var buyHolder = Make("BuyPanels", null, "BuyPannel");
        selection.CarPanels = new GameObject[Cars];
        selection.buy_pannls = new GameObject[Cars];
        selection.buybuttons = new GameObject[Cars];
        selection.playbutton = new GameObject[Cars];
        for (int n = 0; n < Cars; n++)
        {
            // A C# for loop shares one variable across iterations. Lambdas capturing n would all
            // read 3 after the loop, so each iteration copies it.
            int car = n;
            Press("Car" + n + "Button", garage, () => selection.CarSelect(car));
            var carPanel = selection.CarPanels[n] = Panel("CarPanel" + n, garage, false);
            Press("CarPanelBack", carPanel, selection.CarPannelsBackButton);
            selection.buybuttons[n] = Press("Buy" + n, carPanel, () => selection.BuyPannels(car));
            // Play starts the car's first mission, so car 1's Play starts mission 5.
            selection.playbutton[n] = Press("Play" + n, carPanel, () => PlayMission(selection, manager, MissionsPerCar * car));
            for (int m = MissionsPerCar * n; m < MissionsPerCar * (n + 1); m++)
            {
                int mission = m;
                // Mission buttons are numbered across all cars, so Mission7 sits in CarPanel1.
                Press("Mission" + m, carPanel, () => PlayMission(selection, manager, mission));
            }
            var buyPanel = selection.buy_pannls[n] = Panel("BuyPanel" + n, buyHolder, false);
            Press("BuyYes", buyPanel, () => selection.BuyYes(Prices[car]));
            Press("BuyNo", buyPanel, selection.BuyNoButton);
            Press("BuyBack", buyPanel, selection.BuyBackButton);
        }
        // This panel is built hidden, while most other menu panels start active.
        var notEnough = selection.NotEnoughCash = Panel("NotEnoughCash", null, false);
        Press("BuyCross", notEnough, selection.BuyCrosButton);
        Press("BuyCoins", notEnough, selection.BuyBuyButton);
    }

    // A mission button's On Click list: the reward, then the mission for both menu scripts.
    static void PlayMission(MissionSelection selection, MainMenuManager manager, int mission)
    {
        // The reward is 500 + 100 * (mission % 5): 700 for mission 7, and 500 for missions 0, 5
        // and 10. A scene load asked by any of the three calls happens only in the next frame, so
        // all three still act on the menu's objects.
        selection.MissionReward(500 + 100 * (mission % MissionsPerCar));
        manager.SetMission(mission);
        selection.MissionSelect(mission);
    }

    static void Level()
    {
        panels.Clear();
        watched.Clear();
        var levelManager = Make("LevelManager").AddComponent<LevelManager1>();
        // The GameManager object is tagged Manager and carries three scripts that share the button
        // sound and click clip below.
        var managerObject = Make("GameManager", null, "Manager");
        var game = managerObject.AddComponent<GameManager>();
        var tweens = managerObject.AddComponent<ItweenManager>();
        var checker = managerObject.AddComponent<RewardVideoChecker>();
        var click = Clip("ButtonClick");
        levelManager.Sound = Audio("Music", "BGMUSIC");
        // Every mission's DestroyCubePoints later gets this same ButtonSound source.
        levelManager.ButtonSound = game.Sound = tweens.Sound = checker.Sound = Audio("ButtonSound");
        levelManager.ButtonClick = game.ButtenClick = checker.ButtonClick = click;
        tweens.Reward = Clip("Reward");
        tweens.LevelComplet = Clip("LevelComplete");
        tweens.Stamp = Clip("Stamp");

        game.myscore = Label("Score");
        game.gameTime = Label("Time");
        Press("PauseButton", null, game.PauseButton);
        Press("MissionButton", null, levelManager.MissionButton);
        var parkingBar = Panel("ParkingBar");
        // Parking.parkPanel is found by this name below, which works only while ParkingBar is
        // active, as it is when built.
        Make("ParkBar", parkingBar).AddComponent<Image>();

        var pause = game.PausePannel = Panel("PausePanel", null, false);
        game.pauseleft = Make("PauseLeft", pause);
        game.pauseright = Make("PauseRight", pause);
        game.Stamp = Make("Stamp", pause);
        Press("ResumeButton", pause, game.ResumeButton);
        Press("RestartButton", pause, game.RestartButton);
        Press("HomeButton", pause, game.HomeButton);

        var clear = game.LevelClearPannl = tweens.levelclearmenu = Panel("LevelClearPanel", null, false);
        // Built hidden and shrunk to zero scale; Show prints the scale while the panel is active.
        clear.transform.localScale = Vector3.zero;
        game.TotalBonus = tweens.bonusScore = Label("TotalBonus", clear);
        game.LevelReward = tweens.levelReward = Label("LevelReward", clear);
        game.Deduction = tweens.Deduction = Label("Deduction", clear);
        game.RewarAchieved = tweens.TotalReward = Label("RewardAchieved", clear);
        tweens.CompletedStamp = Make("CompletedStamp", clear);
        Press("LevelClearMenu", clear, levelManager.MissionButton);
        Press("LevelClearHome", clear, game.HomeButton);

        var over = game.GameOverPannl = Panel("GameOverPanel", null, false);
        Press("GameOverRestart", over, game.RestartButton);
        Press("GameOverHome", over, game.HomeButton);

        // The continue offer: DestroyCubePoints.Start finds it and its buttons by tag and hides it.
        var reward = Panel("RewardPanel", null, true, "RewardPannel");
        checker.ContinueButton = Press("ContinueButton", reward, checker.ContinueButtonScript, "Continue");
        Press("Coins100", reward, checker.RewardCoins, "Coins100");
        // DestroyCubePoints.CubePointsScript is read when the button is clicked, not when it is
        // built, so it reaches whichever script has set it by then.
        var watchVideo = Press("WatchVideo", reward, () => { DestroyCubePoints.CubePointsScript.RwardVideo(); checker.VideoWatched(); });
        // WatchVideo starts not interactable. Each mission's DestroyCubePoints gets a reference to
        // it through watchvideo.
        watchVideo.GetComponent<Button>().interactable = false;
        Press("Coins300", reward, () => DestroyCubePoints.CubePointsScript.DeductCoins());
        game.Remaining5Seconds = Label("Remaining5Seconds");
        game.Remaining5Seconds.GetComponent<Text>().text = "5";

        Make("Smoke").AddComponent<Hideme>();
        Make("Flag").AddComponent<MoveSample>();
        Make("Fan").AddComponent<RotateSample>();
        // Find runs right after these objects are made, while they are active, so each name
        // resolves to the object just built.
        watched.AddRange(new[] { "Smoke", "Flag", "Fan" }.Select(GameObject.Find));

        levelManager.AllMission = new GameObject[Cars * MissionsPerCar];
        for (int m = 0; m < levelManager.AllMission.Length; m++)
        {
            // All 15 missions are built active, and each holds its own vehicle, trailer, cubes and
            // park point.
            var mission = levelManager.AllMission[m] = Make("Mission" + m);
            // The ground spans y -1 to 0 and the vehicle spans 0 to 1. The gap is exactly |0.5 -
            // (-0.5)| = 1 = (1 + 1) / 2, which the overlap test counts as no overlap, so the
            // ground reports no contact.
            Body("Ground", mission, new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
            var vehicle = Body("Vehicle", mission, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2), "vehical");
            vehicle.AddComponent<Rigidbody>();
            var cubes = vehicle.AddComponent<DestroyCubePoints>();
            vehicle.AddComponent<CoinCollision>();
            var parking = vehicle.AddComponent<Parking>();
            // The trailer is given the world position (0, 0.5, -4), stored as (0, 0, -4) relative
            // to the vehicle. Their z gap of 4 exceeds (2 + 2) / 2, so the two do not overlap.
            var trailer = Body("Trailer", vehicle, new Vector3(0, 0.5f, -4), new Vector3(2, 1, 2), "Trailer");
            trailer.AddComponent<Rigidbody>();
            trailer.AddComponent<TrollyCollider>();
            cubes.CubePoints = new GameObject[5];
            for (int n = 0; n < 5; n++)
            {
                // The check cubes are triggers at z = 10, 20, 30, 40 and 50, each 2 units wide, so
                // the vehicle starting at z = 0 touches none of them.
                cubes.CubePoints[n] = Body("Cube" + n, mission, new Vector3(0, 0.5f, 10 * (n + 1)), new Vector3(2, 2, 2), "CubePoint", true);
                cubes.CubePoints[n].AddComponent<MeshRenderer>().materials = Paint("Grey");
            }
            // A trigger tagged Bonus: when the vehicle enters it, CoinCollision counts it and
            // hides it.
            Body("Bonus", mission, new Vector3(5, 0.5f, 10), Vector3.one, "Bonus", true);
            // Hurdle and Post are solid rather than triggers, so touching them sends
            // OnCollisionEnter instead of OnTriggerEnter.
            Body("Hurdle", mission, new Vector3(-5, 0.5f, 20), new Vector3(2, 1, 2), "GameOver");
            // Post stands 4 behind PostMark, where the trailer is when the vehicle is on the mark.
            Body("Post", mission, new Vector3(10, 0.5f, 30), new Vector3(2, 1, 2), "GameOver");
            Make("PostMark", mission).transform.position = new Vector3(10, 0.5f, 34);
            Body("ParkPoint", mission, new Vector3(0, 0.05f, 70), new Vector3(4, 0.1f, 4), "ParkPoint").AddComponent<MeshRenderer>();
            cubes.Green = parking.Green = Paint("Green");
            cubes.orange = parking.Orange = Paint("Orange");
            cubes.CrashSound = Clip("Crash");
            cubes.CheckPointClearSound = Clip("CheckPoint");
            cubes.Audiosource = levelManager.ButtonSound;
            cubes.watchvideo = watchVideo;
            // These fields point to scene-wide objects, so all 15 missions share the same bar,
            // panel and continue-offer button.
            cubes.IsRewardAvail = true;
            parking.parkingbar = parkingBar;
            parking.parkPanel = GameObject.Find("ParkBar");
        }
    }
}
