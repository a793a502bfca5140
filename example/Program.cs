// The host's part: Unity would load the scenes from scene files; here they are built in code (objects,
// components, inspector values, prefabs, the shipped trees; blank placeholders for art). Then one run
// is played as a player would, and each event the game reports is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TypeReferences;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Layer indices shared by both sides: MakePool puts traffic on TrafficLayer and PickUp puts
    /// items on PickUpLayer, while Drive and PickUpAhead query by them; as a mask, TrafficLayer
    /// gives 1 &lt;&lt; 10 = 1024.
    /// </summary>
    private const int TrafficLayer = 10;
    private const int PickUpLayer = 18;

    /// <summary>
    /// Installed as Console.Error in Main; its Count is one of the two conditions for exit code 0.
    /// </summary>
    private static readonly ErrorCount Errors = new ErrorCount();
    /// <summary>
    /// Blackboards of the main car and of the level; they stay null until Play reaches the main
    /// scene, and Step reports nothing while _car is null.
    /// </summary>
    private static Blackboard _car;
    private static Blackboard _level;
    /// <summary>
    /// Last values Step has seen, so it prints only when one changes; _scores also gates the
    /// crossroad stop in Drive.
    /// </summary>
    private static int _scores;
    private static int _segments;
    /// <summary>
    /// Starts from the saved coin total, so the first "Coins now" line appears only once
    /// CoinsManager differs from what was saved.
    /// </summary>
    private static int _coins = PlayerPrefs.GetInt("Coins", 0);
    /// <summary>
    /// Next distance mark to announce, raised by 0.25 km after each print: 0.25, 0.5, 0.75 and so
    /// on; at most one mark is printed per frame.
    /// </summary>
    private static float _nextKm = 0.25f;
    /// <summary>
    /// Counts insurance starts from the handler in Play; Drive will not stop on a crossroad before
    /// this is above zero.
    /// </summary>
    private static int _powerups;
    private static AudioClip _engine;
    /// <summary>
    /// Set by the CrossroadCrossed handler in Play: how many crossings were reported, and the car's
    /// z at the last one; -1 means no stop is pending.
    /// </summary>
    private static int _crossroads;
    private static float _crossZ = -1f;
    /// <summary>
    /// One texture shared by every car's paint material and by the environment swap entry in
    /// BuildMain, so the EnvironmentManager finds it as its source texture.
    /// </summary>
    private static readonly Texture2D CarTexture = new Texture2D(1, 1) { name = "CarPaint" };

    public static int Main()
    {
        // Runs before anything is played, so every error the game writes from the first frame on
        // goes through ErrorCount.
        Console.SetError(Errors);
        try
        {
            Play();
        }
        catch (Exception e)
        {
            // Any exception escaping the run ends it with code 1, and the game-over check is
            // skipped.
            Console.WriteLine("The run threw: " + e);
            return 1;
        }
        bool over = GameStateEvents.Instance.State == GameState.GameOver;
        Engine.Quit();
        Console.WriteLine(over ? "Game over reached." : "Game over was never reached.");
        // Returns 0 only when GameOver was reached and nothing was written to the error console;
        // for example, a game over with one logged error still returns 1.
        return over && Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// Plays one scripted session in order: register scenes and assets, boot the preloader, swipe
    /// and pick a car in the garage, then drive the main scene until game over and print the saved
    /// totals.
    /// </summary>
    private static void Play()
    {
        Say("Saved: coins " + _coins + ", best " + PlayerPrefs.GetFloat("BestDistance", 0f).ToString("F2")
            + " km, selected car " + PlayerPrefs.GetInt("SelectedCar", 0));
        // The seed is set before any scene is registered or loaded, so every draw the engine makes
        // in this run comes after it.
        Engine.Seed = 3;
        // Collision rule between the ghost car layer and traffic: a main car on GhostMainCar
        // passes through traffic cars.
        Physics.IgnoreLayerCollision(SRLayers.GhostMainCar, TrafficLayer);
        Engine.RegisterScene("Preloader", () => Add(Make("Preloader"), typeof(AppsFlyerManager), typeof(AchievementEvents)));
        Engine.RegisterScene("Garage", BuildGarage);
        Engine.RegisterScene("main", BuildMain);
        // Each lambda keeps its own segment name, because a foreach variable is fresh on each
        // pass. Cross1 spawns from the PoliceCars pool and Cross2 from LimoCars; the straight
        // segments return before the pool is used.
        foreach (string segment in new[] { "Straight1", "Straight2", "Cross1", "Cross2" })
        {
            Engine.RegisterScene(segment, () => BuildSegment(segment, segment == "Cross1" ? "PoliceCars" : "LimoCars"));
        }
        // Ghost power-up asset: 8 seconds long, not ended by a crash, with the through-cars and
        // visual ghost effects.
        Engine.RegisterAsset("Powerups/GhostPowerup", MakePowerup(8f, false, typeof(PEMainCarMovesThroughCars), typeof(PEVisualGhost)));
        GameObject shower = Engine.Prefab("InsuranceCoinShower");
        // The coin shower removes itself 2 seconds after it appears.
        shower.AddComponent<Autodestruct>().Delay = 2f;
        Engine.RegisterAsset("Effects/InsuranceCoinShower", shower);
        // Registered under the same path that BuildMain's environment entry names for the Day
        // environment.
        Engine.RegisterAsset("Environments/CarPaintDay", new Texture2D(1, 1) { name = "CarPaintDay" });

        // Loading the preloader creates AchievementEvents, so the handlers below are attached only
        // after this load, when its Instance exists.
        SceneManager.LoadScene("Preloader");
        GameStateEvents.Instance.GameStarted += () => Say("Game started");
        GameStateEvents.Instance.GameStateChanged += state => Say("Game state " + state);
        GameStateEvents.Instance.Crashed += () => Say("Crashed");
        AchievementEvents.Instance.MainCarStart += () => Say("Car goes");
        AchievementEvents.Instance.MainCarStop += () => Say("Car brakes");
        AchievementEvents.Instance.CarCrash += type => Say("Crash into a " + type + " car");
        // Records the crossing count and the car's z at that moment, which Drive uses to decide
        // where to stop.
        AchievementEvents.Instance.CrossroadCrossed += () =>
        {
            _crossroads++;
            _crossZ = MainCar.Instance.CurrentPosition.z;
            Say("Crossroad passed");
        };
        TurboManager.Instance.TurboSwitch += on => Say("Turbo " + (on ? "on" : "off"));
        // Thirty frames for the preloader before the garage is loaded.
        Step(30);

        SceneManager.LoadScene("Garage");
        Step(30);
        Press(true);
        // Twelve frames of dragging 25 pixels left each, 300 pixels in all, before the release.
        for (int i = 0; i < 12; i++)
        {
            Input.mousePosition += new Vector3(-25f, 0f, 0f);
            Step(1);
        }
        Press(false);
        // 120 frames for the car row to finish moving before the front car is read.
        Step(120);
        GameObject garage = GameObject.Find("Garage");
        Say("Garage: car " + garage.GetComponent<Blackboard>().GetValue<int>("CurentCar") + " in front");
        // Takes the first selector whose button is showing and selects it once; the break keeps a
        // second Select from running.
        foreach (SelectCurent select in garage.GetComponentsInChildren<SelectCurent>())
        {
            if (select.Ui.gameObject.activeSelf)
            {
                Say("Garage: select car " + select.Id);
                select.Select();
                break;
            }
        }

        // The lines from here read the main scene right after Select, with no frame stepped in
        // between, so Select is relied on to have loaded it. Caching these blackboards also
        // switches on Step's per-frame reporting.
        _car = MainCar.Instance.GetComponent<Blackboard>();
        _level = GameObject.Find("Level").GetComponent<Blackboard>();
        // The paint texture's name shows whether CarPaint was replaced by the Day texture.
        Say("Main: " + MainCar.Instance.name + " at the start, paint " + MainCar.Instance.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture.name);
        MainCar.Instance.GetComponent<CarSteer>().SteeringStarted += () => Say("Lane change from x " + MainCar.Instance.CurrentPosition.x);
        PowerupEffect insurance = PowerupManager.Instance.GetPowerupEffect<PEInsuranceAfterCrash>();
        // Counts each insurance start, which Drive needs before it will stop on a crossroad.
        insurance.Started += () => Say("Power-up " + ++_powerups + ": insurance starts");
        insurance.Ended += () => Say("Power-up: insurance ends");
        Step(60);
        Say("Tuning panel: " + GameObject.Find("CarSliders").GetComponent<CarSliders>().MaxSpeedText.text);
        Drive();
        // 120 frames after Drive ends, for the game-over UI to come up.
        Step(120);

        // FindGameObjectWithTag finds only active objects, and the Record badge is built inactive,
        // so a non-null result means something showed it.
        Say("Game-over UI shown: " + MainCar.Instance.GetComponent<ShowGameOverUI>().Ui.activeSelf + ", " + GameObject.Find("TopKm").GetComponent<Text>().text
            + ", record badge shown: " + (GameObject.FindGameObjectWithTag(SRTags.Record) != null));
        Say("Totals: run coins " + _car.GetValue<int>("Scores") + ", coins " + CoinsManager.Instance.Coins + ", distance "
            + DistanceManager.Instance.CurrentDistance.ToString("F2") + " km, best " + DistanceManager.Instance.BestDistance.ToString("F2")
            + " km, selected car " + PlayerPrefs.GetInt("SelectedCar", 0));
        // Achievement progress is read straight from PlayerPrefs under "Achievements." + id +
        // ".Count", with 0 when nothing was saved.
        Say("Achievements so far: intersections " + PlayerPrefs.GetInt("Achievements." + SocialIds.achievement_crossed_25_intersections + ".Count", 0)
            + " of 25, police crashes " + PlayerPrefs.GetInt("Achievements." + SocialIds.achievement_crash_with_police_5 + ".Count", 0) + " of 5");
    }

    /// <summary>
    /// Release to go, a swipe each way, a brake; then head for pick-ups and brake for crossing
    /// traffic. With coins, a power-up and a crossroad behind, stop on the next crossroad.
    /// </summary>
    private static void Drive()
    {
        // A tap, one frame pressed and one released, followed by 120 frames of driving.
        Press(true);
        Press(false);
        Step(120);
        Swipe(-1);
        Step(60);
        Swipe(1);
        Step(60);
        // Holding the press for 40 frames brakes.
        Press(true);
        Step(40);
        Press(false);
        bool held = false;
        // Runs at most 7200 passes or until game over. Every pass advances at least one frame,
        // since Press, Swipe and Step each step, so frame counts passes rather than frames.
        for (int frame = 0; frame < 60 * 120 && GameStateEvents.Instance.State != GameState.GameOver; frame++)
        {
            Vector3 p = MainCar.Instance.CurrentPosition;
            // The side the car is on: x above 0 is the right lane at 1.5, and anything else, x = 0
            // included, counts as -1.5.
            float lane = p.x > 0f ? 1.5f : -1.5f;
            // Looks for traffic within 4.5 units of a point 6 ahead of the car. Only the traffic
            // layer is checked and triggers are ignored, so the traffic cars' sensor boxes do not
            // count.
            bool danger = Physics.OverlapSphere(p + new Vector3(0f, 0f, 6f), 4.5f, 1 << TrafficLayer, QueryTriggerInteraction.Ignore).Length > 0;
            // Once a power-up has started, a coin is picked up and at least two crossings lie
            // behind, the car stops just past the last reported crossing: crossed at z 100 means
            // braking while 100.5 ≤ z < 103.
            if (_powerups > 0 && _scores > 0 && _crossroads > 1 && p.z >= _crossZ + 0.5f && p.z < _crossZ + 3f)
            {
                Say("Stop on the crossroad");
                Press(true);
                // Holds the brake for up to 480 frames, letting go early on game over.
                for (int i = 0; i < 60 * 8 && GameStateEvents.Instance.State != GameState.GameOver; i++)
                {
                    Step(1);
                }
                Press(false);
                // With -1 the window becomes -0.5 to 2, which is already passed, so the car does
                // not stop again until a new crossing is reported.
                _crossZ = -1f;
            }
            else if (danger != held)
            {
                held = danger;
                Press(held);
            }
            else if (!held && frame % 20 == 0 && !PickUpAhead(p, lane) && PickUpAhead(p, -lane))
            {
                Swipe(-Math.Sign(lane));
            }
            else
            {
                Step(1);
            }
        }
    }

    /// <summary>
    /// Probes ten spheres of radius 0.9 along the lane, at 6, 8, ..., 24 units ahead and height
    /// 0.3. It checks every layer and includes triggers, because coins and pick-ups are trigger
    /// colliders. Returns true on the first coin-tagged or pick-up-layer hit.
    /// </summary>
    private static bool PickUpAhead(Vector3 p, float lane)
    {
        for (float z = 6f; z < 26f; z += 2f)
        {
            foreach (Collider c in Physics.OverlapSphere(new Vector3(lane, 0.3f, p.z + z), 0.9f, ~0, QueryTriggerInteraction.Collide))
            {
                if (c.tag == SRTags.Score || c.gameObject.layer == PickUpLayer)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Puts the pointer on a fixed point, sets the left button and steps one frame so the change is
    /// seen. The fixed point also cancels any earlier drag offset.
    /// </summary>
    private static void Press(bool down)
    {
        Input.mousePosition = new Vector3(500f, 300f, 0f);
        Input.SetMouseButton(0, down);
        Step(1);
    }

    /// <summary>
    /// Three frames: press at x 500, move 80 × dir pixels (to 580 or 420) and step, then release,
    /// which puts the pointer back at 500.
    /// </summary>
    private static void Swipe(int dir)
    {
        Press(true);
        Input.mousePosition += new Vector3(80f * dir, 0f, 0f);
        Step(1);
        Press(false);
    }

    /// <summary>
    /// Frames of the player loop, printing the run's coins, distance and road segments as they change.
    /// </summary>
    private static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            // Before the main scene is reached, only the engine runs.
            if (_car == null)
            {
                continue;
            }
            // The clip is compared by reference; each new one is printed by the name MakeCar gave
            // it.
            AudioClip engine = _car.GetComponent<AudioSource>().clip;
            if (engine != _engine)
            {
                Say("Engine sound " + (_engine = engine).name);
            }
            if (_car.GetValue<int>("Scores") != _scores)
            {
                Say("Coin picked up, run coins " + (_scores = _car.GetValue<int>("Scores")));
            }
            if (CoinsManager.Instance.Coins != _coins)
            {
                Say("Coins now " + (_coins = CoinsManager.Instance.Coins));
            }
            // Km on the car's blackboard is compared against the next quarter-kilometre mark.
            if (_car.GetValue<float>("Km") >= _nextKm)
            {
                Say("Distance " + _nextKm + " km");
                _nextKm += 0.25f;
            }
            // A change in LevelsLoaded means a new segment was placed; its object and z come from
            // the level blackboard.
            if (_level.GetValue<int>("LevelsLoaded") != _segments)
            {
                _segments = _level.GetValue<int>("LevelsLoaded");
                GameObject segment = _level.GetValue<GameObject>("LevelObject");
                Say("Road segment " + segment.name + " at z " + segment.transform.position.z);
            }
        }
    }

    private static void Say(string text)
    {
        // Prefixes the game time with two decimals, padded to six characters: 3.5 s prints as "[
        // 3.50] ".
        Console.WriteLine("[" + Time.time.ToString("F2").PadLeft(6) + "] " + text);
    }

    /// <summary>
    /// Three cars 3.49 apart, at x 0, 3.49 and 6.98, sit in one row that the garage components
    /// move. NumCars and SelectNextPos.Size must match that count and spacing. Each car gets a
    /// selector whose button child is its Ui.
    /// </summary>
    private static void BuildGarage()
    {
        GameObject row = Make("Cars");
        for (int i = 0; i < 3; i++)
        {
            Make("Car" + i, row, i * 3.49f);
        }
        GameObject garage = Make("Garage");
        Tree(garage, "Garage").GetComponent<Blackboard>().SetValue("NumCars", 3);
        garage.AddComponent<IfTouchMove>();
        garage.AddComponent<MoveByDirX>().obj = row.transform;
        garage.AddComponent<CanMoveNext>().obj = row.transform;
        garage.AddComponent<MoveObjectToNextPos>().Obj = row.transform;
        SelectNextPos next = garage.AddComponent<SelectNextPos>();
        next.Obj = row.transform;
        next.Size = 3.49f;
        for (int i = 0; i < 3; i++)
        {
            SelectCurent select = Make("Select" + i, garage).AddComponent<SelectCurent>();
            select.Id = i;
            select.Ui = Make("Button", select.gameObject).AddComponent<Button>();
        }
    }

    /// <summary>
    /// Builds the main scene: camera, environment swap, UI, power-ups, traffic pools, the coin
    /// prefab, the level generator and the car instantiator with its three car prefabs.
    /// </summary>
    private static void BuildMain()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = SRTags.MainCamera;
        camera.transform.position = new Vector3(0f, 15f, -8f);
        camera.AddComponent<Camera>().orthographic = true;
        // Maps the shared CarTexture to the CarPaintDay resource for the Day environment.
        Make("Environment").AddComponent<EnvironmentManager>().TextureReplaceInfos = new[]
        {
            new EnvironmentTextureReplaceInfo { SourceTexture2D = CarTexture, ReplaceTextures = new[]
                { new EnvironmentTexturePair { Environment = GameEnvironment.Day, TextureResource = "Environments/CarPaintDay" } } }
        };
        Tree(camera, "Camera");
        camera.AddComponent<CameraMove>().HurryUpCameraSpeed = 1f;
        Add(camera, typeof(CameraOrthographic), typeof(SetOrtoSize), typeof(IfOrientationPortrait), typeof(IfOrientationLandscape), typeof(GhostGrayscalePosteffect));
        Make("TurboFlames").AddComponent<EnableByTurbo>();
        // Start road tagged StartScene, 7 units behind the origin.
        Make("StartRoad", null, 0f, -7f).tag = SRTags.StartScene;

        GameObject ui = Make("Canvas");
        Make("TopKm", ui).AddComponent<Text>();
        GameObject record = Make("Record", ui);
        record.tag = SRTags.Record;
        // The record badge starts inactive; the end of Play checks whether it was activated.
        record.SetActive(false);
        GameObject gameOver = Make("GameOver", ui);
        CarSliders sliders = Make("CarSliders", ui).AddComponent<CarSliders>();
        // Each public field of CarSliders gets a child named after it, holding a Text or a Slider
        // chosen by the field's type; every slider gets a maximum of 1000.
        foreach (FieldInfo field in typeof(CarSliders).GetFields())
        {
            GameObject part = Make(field.Name, sliders.gameObject);
            field.SetValue(sliders, field.FieldType == typeof(Text) ? part.AddComponent<Text>() : (object)part.AddComponent<Slider>());
            (field.GetValue(sliders) as Slider)?.maxValue = 1000f;
        }
        // Each slider reports its changes to its handler on CarSliders, and the Save button calls
        // OnSave.
        sliders.MaxSpeed.onValueChanged.AddListener(sliders.OnMaxSpeedChange);
        sliders.StartSpeed.onValueChanged.AddListener(sliders.OnStartSpeedChange);
        sliders.EnginePower.onValueChanged.AddListener(sliders.OnEnginePowerChange);
        sliders.BrakePower.onValueChanged.AddListener(sliders.OnBrakePowerChange);
        sliders.StopForceSlider.onValueChanged.AddListener(sliders.OnStopForceChange);
        sliders.TiltAnimationSlider.onValueChanged.AddListener(sliders.OnTiltAnimationChange);
        Make("Save", sliders.gameObject).AddComponent<Button>().onClick.AddListener(sliders.OnSave);
        gameOver.SetActive(false);
        GameObject pause = Make("PauseButton", ui);
        TitleAppear title = Make("TitleAppear", ui).AddComponent<TitleAppear>();
        // Private serialized fields of TitleAppear, set by name through Set.
        Set(title, "Title", Make("Title", ui), "AppearBackground", Make("Background", ui).AddComponent<Image>(),
            "EveryplayRecordBtn", Make("RecordVideo", ui), "EveryplayStopRecordBtn", Make("StopVideo", ui));
        // An empty event rather than null.
        title.OnStartAnimation = new UnityEvent();

        GameObject powerups = Make("Powerups");
        PowerupManagerSettings settings = ScriptableObject.CreateInstance<PowerupManagerSettings>();
        settings.ActivateBlinkTime = settings.DeactivateBlinkTime = 1f;
        settings.CollectAudio = new AudioClip();
        GhostSound ghostSound = Make("GhostSound", powerups).AddComponent<GhostSound>();
        // Both snapshot fields share one empty array.
        ghostSound.GhostSnapshots = ghostSound.NormalSnapshots = new AudioMixerSnapshot[0];
        Set(powerups.AddComponent<PowerupManager>(), "_settings", settings, "_ghostSound", ghostSound);
        PowerupItem insurance = PickUp("Insurance").AddComponent<PowerupItem>();
        // Insurance lasts 60 seconds and is ended by a crash.
        insurance.Powerup = MakePowerup(60f, true, typeof(PEInsuranceAfterCrash));
        // Insurance items come with a spacing between 60 and 90; the debug list is empty.
        Set(powerups.AddComponent<PowerupGenerator>(), "_distanceBetweenPowerups", new MinMaxFloat { Min = 60f, Max = 90f },
            "_powerupPrefabs", new List<PowerupItem> { insurance }, "_debugPrefabs", new List<PowerupItem>());
        GameObject turbo = PickUp("Turbo");
        TurboItemAnimation lights = turbo.AddComponent<TurboItemAnimation>();
        SpriteRenderer[] lamps = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            lamps[i] = Make("Light" + i, turbo).AddComponent<SpriteRenderer>();
        }
        // The last of the five lamps also serves as _gradient, alongside four default colors.
        Set(lights, "_gradient", lamps[4], "_lightedElements", lamps, "_defaultColors", new Color[4]);
        // Turbo items come with a spacing between 90 and 140.
        Set(powerups.AddComponent<TurboPowerupGenerator>(), "_distanceBetweenPowerups", new MinMaxFloat { Min = 90f, Max = 140f },
            "_powerupPrefab", turbo.AddComponent<TurboPowerupItem>());

        // These pool names must match the names the spawners in Play's segments ask for and that
        // DestroyByPool returns cars to.
        MakePool("PoliceCars", CarType.Police);
        MakePool("LimoCars", CarType.Limo);
        // Coin prefab: Score tag and a 0.6 trigger box, reacting only to the car's MainCar-tagged
        // body and then removed.
        GameObject coin = Engine.Prefab("Coin");
        coin.tag = SRTags.Score;
        Box(coin, new Vector3(0.6f, 0.6f, 0.6f), true);
        Tree(coin, "Coin");
        coin.AddComponent<IfTriggerWith>().Tags = new List<string> { SRTags.MainCar };
        coin.AddComponent<Destroy>();
        coin.AddComponent<CoinAnimation>().Glow = Make("Glow", coin).AddComponent<SpriteRenderer>();

        GameObject level = Make("Level");
        Tree(level, "Level");
        SelectRandomLevel select = level.AddComponent<SelectRandomLevel>();
        // Two straight segments come first. Straights are 30 long and crossroads 40, and every
        // name must be a scene registered in Play.
        select.StartSegmentCount = 2;
        select.StraightLevels = new List<SelectRandomLevel.Level> { Segment("Straight1", 30f), Segment("Straight2", 30f) };
        select.Levels = new List<SelectRandomLevel.Level> { Segment("Cross1", 40f), Segment("Cross2", 40f) };
        Add(level, typeof(OptLevelGenerator), typeof(LevelLoad), typeof(FindLevelGameObgect), typeof(RenameLevelObject), typeof(RepositionLevel),
            typeof(MakeChildrenActive), typeof(IfLoadNewLevel), typeof(RemoveLoadedScene), typeof(IfTargetFast), typeof(IfPlay));
        GenerateCoins coins = level.AddComponent<GenerateCoins>();
        coins.StartChance = 0.5f;
        coins.CoinPrefab = coin;
        // Half chance to start a coin group, of 3 or 5 coins.
        coins.NumbersOfCoins = new List<int> { 3, 5 };

        // The instantiator sits at x 1.5, the right lane; the three prefabs differ only in their
        // speed limit of 12, 15 or 18.
        Make("CarInstantiator", null, 1.5f).AddComponent<CarInstantiator>().Prefs = new List<GameObject>
        {
            MakeCar("Car0", 12f, gameOver, pause), MakeCar("Car1", 15f, gameOver, pause), MakeCar("Car2", 18f, gameOver, pause)
        };
    }

    /// <summary>
    /// A main car prefab: the body collider (tag MainCar) on a child, two wheels, the car's two trees.
    /// </summary>
    private static GameObject MakeCar(string name, float maxSpeed, GameObject gameOver, GameObject pause)
    {
        GameObject car = Engine.Prefab(name);
        // The root is tagged Player, while the Body child carries the MainCar tag and layer that
        // coins and collisions test.
        car.tag = SRTags.Player;
        car.AddComponent<Rigidbody>().mass = 100f;
        car.AddComponent<CarInput>();
        // Speed 150 on the car tree's blackboard.
        Tree(car, "MainCar").GetComponent<Blackboard>().SetValue("Speed", 150f);
        Tree(car, "MainCarSteer");
        GameObject body = Make("Body", car);
        body.tag = SRTags.MainCar;
        body.layer = SRLayers.MainCar;
        Box(body, new Vector3(1f, 1f, 2f), false);
        // One wheel list shared by the torque and brake components.
        List<WheelCollider> wheels = new List<WheelCollider>
        {
            Make("WheelL", car, -0.5f).AddComponent<WheelCollider>(), Make("WheelR", car, 0.5f).AddComponent<WheelCollider>()
        };
        car.AddComponent<MainCar>().InsuranceCost = 50;
        // The paint uses the shared CarTexture, so the environment swap applies to it.
        Make("Paint", car).AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { mainTexture = CarTexture };
        car.AddComponent<EnvironmentTextureSwitch>();
        WheelTorque torque = car.AddComponent<WheelTorque>();
        torque.Wheels = wheels;
        torque.StartPower = 8f;
        car.AddComponent<VelocityLimit>().VelocityClamp = maxSpeed;
        BrakeWheelTorque brake = car.AddComponent<BrakeWheelTorque>();
        brake.wheels = wheels;
        brake.BrakePower = 5f;
        car.AddComponent<StopForce>().Force = 1f;
        IfCollideWith crash = car.AddComponent<IfCollideWith>();
        // Crashes count only against Enemy-tagged colliders, the tag every traffic car gets in
        // MakePool.
        crash.Tags = new List<string> { SRTags.Enemy };
        crash.Exclude = new List<GameObject>();
        // Adds CoinCost to Scores on the blackboard; Step prints Scores as the run's coins.
        IncrementValue increment = car.AddComponent<IncrementValue>();
        increment.ValueName = "Scores";
        increment.CountName = "CoinCost";
        IfTriggerWith coins = car.AddComponent<IfTriggerWith>();
        coins.Tags = new List<string> { SRTags.Score };
        // A coin trigger fires once per coin and not after game over.
        coins.Once = coins.NotFireOnGameOver = true;
        car.AddComponent<ShowGameOverUI>().Ui = gameOver;
        car.AddComponent<HidePauseButton>().Ui = pause;
        car.AddComponent<ShowPunchInContacts>().PunchPref = Engine.Prefab("Punch");
        Add(car, typeof(Player), typeof(CarMove), typeof(SteerTween), typeof(CarLogicBody), typeof(MainCarSounds), typeof(FlurryLogEvent),
            typeof(CalculateKm), typeof(ClampAngle), typeof(SaveBestScore), typeof(SaveCoins), typeof(ShakeCamera), typeof(ShowBestResult),
            typeof(StopExecution), typeof(IfGameOver), typeof(StartScreenTouch), typeof(StopScreenTouch), typeof(IfSwipeLeft), typeof(IfSwipeRight),
            typeof(SteerToLeft), typeof(SteerToRight), typeof(KeyDetector), typeof(IfAxelLeft), typeof(IfAxelRight), typeof(FireStartBrake),
            typeof(FireEndBrake), typeof(CarParametersInit));
        // Every AudioClip field of MainCarSounds gets a one-second clip named after the field
        // without "Clip": a field XClip gives a clip named X.
        foreach (FieldInfo field in typeof(MainCarSounds).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(car.GetComponent<MainCarSounds>(), new AudioClip { name = field.Name.Replace("Clip", ""), length = 1f });
            }
        }
        return car;
    }

    /// <summary>
    /// A pool of crossing traffic cars: driven by their wheel, braking for a car in the sensor ahead
    /// and in stop zones, given back to the pool after crossing.
    /// </summary>
    private static void MakePool(string name, CarType type)
    {
        // Prefab named after the pool plus Car, e.g. PoliceCarsCar. It is a solid 2×1×3 box on the
        // traffic layer, which Drive's danger check sees.
        GameObject car = Engine.Prefab(name + "Car");
        car.tag = SRTags.Enemy;
        car.layer = TrafficLayer;
        car.AddComponent<Rigidbody>().mass = 100f;
        Box(car, new Vector3(2f, 1f, 3f), false);
        // Speed 120 on the tree's blackboard, with velocity capped at 7.
        Tree(car, "Traffic").GetComponent<Blackboard>().SetValue("Speed", 120f);
        List<WheelCollider> wheels = new List<WheelCollider> { Make("Wheel", car).AddComponent<WheelCollider>() };
        WheelTorque torque = car.AddComponent<WheelTorque>();
        torque.Wheels = wheels;
        torque.StartPower = 7f;
        torque.CarType = type;
        car.AddComponent<VelocityLimit>().VelocityClamp = 7f;
        car.AddComponent<BrakeWheelTorque>().wheels = wheels;
        // Reacts while the car stays inside a Stoper-tagged zone.
        car.AddComponent<IfTriggerStayWith>().Tags = new List<string> { SRTags.Stoper };
        // Sensor 3 ahead: a trigger watching for Enemy-tagged cars, which IfEnemyInside reads.
        GameObject sensor = Make("Sensor", car, 0f, 3f);
        Box(sensor, new Vector3(1f, 1f, 2f), true);
        sensor.AddComponent<Trigger>().Tags = new List<string> { SRTags.Enemy };
        car.AddComponent<IfEnemyInside>().Sensor = sensor.GetComponent<Trigger>();
        // 48 is the distance from one spawner at x -24 to the other at +24, the whole crossing.
        car.AddComponent<IfLengthOver>().Length = 48f;
        car.AddComponent<DestroyByPool>().Pool = name;
        Add(car, typeof(StopAtCrossroad), typeof(FireStartBrake), typeof(FireEndBrake), typeof(OnStart), typeof(SpawnParametersHolder));
        // Three cars are made up front.
        ObjectPool pool = Make(name).AddComponent<ObjectPool>();
        pool.Prefab = car;
        pool.InitCount = 3;
    }

    /// <summary>
    /// A road segment scene: its root is named after the scene and its parts wait inactive until the
    /// level tree has placed it. A crossroad has its zone, stop zones and a traffic spawner each side.
    /// </summary>
    private static void BuildSegment(string name, string pool)
    {
        // The root carries the scene's name.
        GameObject root = Make(name);
        Make("Road", root).SetActive(false);
        // A straight segment holds only its inactive road.
        if (name.StartsWith("Straight"))
        {
            return;
        }
        GameObject crossroad = Make("Crossroad", root);
        Box(crossroad, new Vector3(6f, 2f, 2f), true);
        GameObject spawners = Make("Spawners", root);
        SpawnerDecider decider = spawners.AddComponent<SpawnerDecider>();
        GameObject[] sides = new GameObject[2];
        // i = 0 gives side -1: stoper at x -4, z -1.5, and spawner at x -24, z -1.5, turned +90°
        // to face +x. i = 1 mirrors it at x 4 and 24, z 1.5, facing -x. Each stop zone lies just
        // outside the 6-wide crossroad (x -3 to 3) in its own lane.
        for (int i = 0; i < 2; i++)
        {
            int side = i * 2 - 1;
            GameObject stoper = Make("Stoper", root, side * 4f, side * 1.5f);
            stoper.tag = SRTags.Stoper;
            Box(stoper, new Vector3(2f, 2f, 1.5f), true);
            stoper.AddComponent<CrossroadTrigger>();
            sides[i] = Make("Spawner", spawners, side * 24f, side * 1.5f);
            sides[i].transform.rotation = Quaternion.Euler(0f, -90f * side, 0f);
            RandomTimerSpawn spawn = sides[i].AddComponent<RandomTimerSpawn>();
            // Spawns from the given pool at random intervals between 2 and 5.
            spawn.Prefab = pool;
            spawn.Min = 2f;
            spawn.Max = 5f;
            sides[i].AddComponent<PoolSpawner>();
        }
        decider.LeftSpawners = new[] { sides[0] };
        decider.RightSpawners = new[] { sides[1] };
        // Every direct child is made inactive once all are built.
        foreach (Transform part in root.transform)
        {
            part.gameObject.SetActive(false);
        }
    }

    private static GameObject PickUp(string name)
    {
        GameObject item = Engine.Prefab(name);
        item.layer = PickUpLayer;
        Box(item, new Vector3(1.5f, 1f, 1.5f), true);
        return item;
    }

    private static SelectRandomLevel.Level Segment(string name, float size)
    {
        return new SelectRandomLevel.Level { Name = name, Size = size };
    }

    private static Powerup MakePowerup(float time, bool endOnCrash, params Type[] effects)
    {
        Powerup powerup = ScriptableObject.CreateInstance<Powerup>();
        // Each Type becomes a ClassTypeReference through the TypeReferences conversion; the
        // conflict lists start empty.
        powerup.Effects = new List<ClassTypeReference>(Array.ConvertAll(effects, effect => (ClassTypeReference)effect));
        powerup.ConflictWith = new List<Powerup>();
        powerup.ConflictWithGroup = new List<PowerupGroup>();
        powerup.EndOnCrash = endOnCrash;
        powerup.TimeLength = time;
        return powerup;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // A null parent puts the object at the scene root; the position is local, with y always 0.
        go.transform.parent = parent != null ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go;
    }

    private static void Add(GameObject go, params Type[] types)
    {
        foreach (Type type in types)
        {
            go.AddComponent(type);
        }
    }

    private static XmlBehaviorTree Tree(GameObject go, string name)
    {
        XmlBehaviorTree tree = go.AddComponent<XmlBehaviorTree>();
        // Reads Trees/<name>.xml next to the program; a missing file makes File.ReadAllText throw.
        string path = Path.Combine(AppContext.BaseDirectory, "Trees", name + ".xml");
        tree.XmlTree = new TextAsset(File.ReadAllText(path)) { name = name };
        return tree;
    }

    private static void Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    /// <summary>
    /// Inspector values of private [SerializeField] fields: name, value, name, value...
    /// </summary>
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Takes pairs of name and value. GetField sees only private fields declared on the
            // target's own type; an unknown name returns null, which throws a
            // NullReferenceException, and an odd count runs past the array.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }

    /// <summary>
    /// The error console: counts what the game logs as errors (exceptions in its messages too).
    /// </summary>
    private class ErrorCount : StringWriter
    {
        public int Count;

        /// <summary>
        /// Counts only WriteLine(string), once per call however many lines the text holds, and
        /// echoes each one to standard output.
        /// </summary>
        public override void WriteLine(string value)
        {
            Count++;
            Console.WriteLine(value);
        }
    }
}
