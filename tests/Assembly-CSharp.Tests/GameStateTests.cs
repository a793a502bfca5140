/*
 * Integration tests drive the game's state, distance, coins, achievements, pause and analytics
 * through the test host's `Engine`, `SceneManager`, `Input` and `PlayerPrefs`. Scene builders are
 * registered first and then loaded, and time only moves forward when `Engine.Step` is called.
 * `Run` builds one whole run for the tests that need it. Smaller helpers (`Car`, `Km`, `Roll`,
 * `MakePause`, `Zone`) set up only the parts that a single component reads. `Engine.Reset` stands
 * between runs, and the tests use it to check what `PlayerPrefs` keeps across it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Game state, distance, coins, achievements, pause and analytics (J10, J11, J16, J17, J21) and
/// the rules they rest on.
/// </summary>
public class GameStateTests : TestHost
{
    /// <summary>
    /// Every achievement built here gets this id, so a captured log can be searched for
    /// "(GameStateTests)" to count how many times completion was reported.
    /// </summary>
    private const string Id = "GameStateTests";

    /// <summary>What the console shows while the action runs.</summary>
    private static string Output(Action action)
    {
        // Keeps the current writer so it can be put back afterwards. Because the restore is in
        // `finally`, a throwing action or failing assertion cannot leave later tests writing into
        // this buffer.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static GameObject Zone(string name, string tag, float z)
    {
        // Each zone is a trigger box at x 0 and y 0, placed only along z, so the car meets the
        // zones in order of z as it rolls forward.
        GameObject zone = new GameObject(name) { tag = tag };
        zone.transform.position = new Vector3(0f, 0f, z);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        return zone;
    }

    /// <summary>
    /// One run as the program joins it, smaller: the Preloader's achievements, then the main
    /// scene's camera, UI and car (its MainCar tree, CalculateKm.Modifier 30) with three coins,
    /// a crossroad, a railway and a river on the way and a police car at z 50. The player lets go
    /// and the car rolls until it crashes.
    /// </summary>
    private static Blackboard Run()
    {
        Blackboard car = null;
        // The Preloader has to load before "main" so that `AchievementEvents` exists when the
        // car's tree and the achievements start listening.
        Engine.RegisterScene("Preloader", () => new GameObject("Achievements").AddComponent<AchievementEvents>());
        Engine.RegisterScene("main", () =>
        {
            GameObject camera = new GameObject("Main Camera") { tag = SRTags.MainCamera };
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraOrthographic>();
            new GameObject("TopKm").AddComponent<Text>();
            new GameObject("Record") { tag = SRTags.Record }.SetActive(false);
            GameObject go = new GameObject("Car") { tag = SRTags.MainCar };
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<CarInput>();
            // The car's behaviour comes from the "MainCar" tree. The components added below are
            // the actions and conditions that tree refers to.
            go.AddComponent<XmlBehaviorTree>().XmlTree = Tree("MainCar");
            car = go.GetComponent<Blackboard>();
            GameObject wheel = new GameObject("Wheel");
            wheel.transform.parent = go.transform;
            var wheels = new List<WheelCollider> { wheel.AddComponent<WheelCollider>() };
            WheelTorque torque = go.AddComponent<WheelTorque>();
            torque.Wheels = wheels;
            torque.StartPower = 10f;
            go.AddComponent<BrakeWheelTorque>().wheels = wheels;
            // With Modifier 30, the km value is z * 30 / 1000, so reaching z 50 gives 50 * 30 /
            // 1000 = 1.5, which is the record text the distance test expects.
            go.AddComponent<CalculateKm>().Modifier = 30f;
            IfCollideWith collide = go.AddComponent<IfCollideWith>();
            collide.Tags = new List<string> { SRTags.Enemy };
            collide.Exclude = new List<GameObject>();
            IfTriggerWith coins = go.AddComponent<IfTriggerWith>();
            coins.Tags = new List<string> { SRTags.Score };
            // `Once` makes each coin count a single time even if the car stays inside its trigger
            // for several steps.
            coins.Once = true;
            IncrementValue increment = go.AddComponent<IncrementValue>();
            increment.ValueName = "Scores";
            increment.CountName = "CoinCost";
            go.AddComponent<HidePauseButton>().Ui = new GameObject("PauseButton");
            go.AddComponent<ShowGameOverUI>().Ui = new GameObject("GameOver");
            foreach (Type type in new[] { typeof(MainCar), typeof(CarMove), typeof(SteerTween), typeof(CarLogicBody), typeof(FlurryLogEvent),
                typeof(ClampAngle), typeof(SaveBestScore), typeof(ShowBestResult), typeof(SaveCoins), typeof(ShakeCamera),
                typeof(StopExecution), typeof(StartScreenTouch), typeof(StopScreenTouch), typeof(FireStartBrake), typeof(FireEndBrake) })
            {
                go.AddComponent(type);
            }

            for (int i = 0; i < 3; i++)
            {
                // The coins sit at z 10, 12 and 14, all before the crossroad, so a full run picks
                // up three.
                Zone("Coin", SRTags.Score, 10f + 2f * i);
            }
            Zone("Crossroad", SRTags.Untagged, 20f);
            Zone("Railway", SRTags.Untagged, 25f);
            Zone("River", SRTags.Untagged, 30f);
            GameObject police = Zone("Police", SRTags.Enemy, 50f);
            // The police zone is switched back to a solid collider so that the car really collides
            // with it and `IfCollideWith` (tag Enemy) ends the run.
            police.GetComponent<BoxCollider>().isTrigger = false;
            police.AddComponent<Blackboard>();
            WheelTorque kind = police.AddComponent<WheelTorque>();
            kind.Wheels = new List<WheelCollider>();
            // This type is what the crash achievement reads, so the crash is counted for police
            // and not for limo.
            kind.CarType = CarType.Police;
        });
        SceneManager.LoadScene("Preloader");
        SceneManager.LoadScene("main");
        Engine.Step();
        // The mouse is held for exactly one step and then released, which starts play. After that
        // the car rolls on its own.
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        // The loop is capped at 600 steps so a run that never crashes ends the test instead of
        // hanging it. The tests then check `IsGameOver` themselves.
        for (int i = 0; i < 600 && !Game.IsGameOver(); i++)
        {
            Engine.Step();
        }
        return car;
    }

    [Fact]
    public void RunThatEndsKeepsItsDistanceAsTheBest()
    {
        Blackboard car = Run();

        float km = car.GetValue<float>("Km");
        Assert.True(Game.IsGameOver());
        // The km stored on the blackboard must be exactly the car's final z scaled by the Modifier
        // of 30.
        Assert.Equal(car.transform.position.z * 30f / 1000f, km);
        Assert.Equal(km, DistanceManager.Instance.BestDistance);
        Assert.Equal("New Record 1.5", GameObject.Find("TopKm").GetComponent<Text>().text);
        Assert.NotNull(GameObject.FindGameObjectWithTag(SRTags.Record));
        // After the reset, the best distance must still be there, so it is persisted and not just
        // held in memory.
        Engine.Reset();
        Assert.Equal(km, DistanceManager.Instance.BestDistance);
    }

    [Fact]
    public void RunCoinsAreAddedToTheKeptCoinsAndCheatAddsItsAmount()
    {
        // Starting from 7 kept coins, the three coins from the run should give 7 + 3 = 10.
        PlayerPrefs.SetInt("Coins", 7);
        Blackboard car = Run();

        Assert.Equal(3, car.GetValue<int>("Scores"));
        Assert.Equal(10, CoinsManager.Instance.Coins);
        Engine.Reset();
        Assert.Equal(10, CoinsManager.Instance.Coins);
        // The assertion expects the cheat to add 1000 to the kept 10, giving 1010.
        new GameObject("Cheat").AddComponent<Cheat>().Add100Coins();
        Assert.Equal(1010, CoinsManager.Instance.Coins);
    }

    [Fact]
    public void PlayCountsTheProgramsAchievementsAndKeepsThem()
    {
        Run();
        Engine.Reset();

        // Counts are read straight from `PlayerPrefs` under "Achievements.<id>.Count", after a
        // reset, so only values that were persisted are seen.
        Func<string, int> count = id => PlayerPrefs.GetInt("Achievements." + id + ".Count", 0);
        Assert.Equal(1, count(SocialIds.achievement_crossed_25_intersections));
        Assert.Equal(1, count(SocialIds.achievement_crossed_400_intersections));
        Assert.Equal(1, count(SocialIds.achievement_crossed_20_railroad_lanes));
        Assert.Equal(1, count(SocialIds.achievement_crash_with_police_5));
        // The only crash is with the police car, so the limo count stays at 0.
        Assert.Equal(0, count(SocialIds.achievement_crash_with_limo_5));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievements." + SocialIds.achievement_fly_to_river + ".Completed", 0));
    }

    /// <summary>The main car as the distance and flip achievements read it: body, steering, blackboard.</summary>
    private static Blackboard Car()
    {
        GameObject car = new GameObject("Car");
        car.SetActive(false);
        car.AddComponent<Rigidbody>();
        car.AddComponent<SteerTween>();
        car.AddComponent<MainCar>();
        Blackboard blackboard = car.AddComponent<Blackboard>();
        car.SetActive(true);
        return blackboard;
    }

    private static void Km(Blackboard car, float km)
    {
        car.SetValue("Km", km);
        Engine.Step();
    }

    private static void Roll(Blackboard car, float degrees)
    {
        car.transform.rotation = Quaternion.Euler(0f, 0f, degrees);
        Engine.Step();
    }

    /// <summary>
    /// Each kind is taken to its edge (count - 1, exactly its distance since the last reset, 6
    /// degrees from upside down), then one step past it, twice: it completes once.
    /// </summary>
    [Theory]
    [InlineData("PoliceCrashes")]
    [InlineData("Crossroads")]
    [InlineData("Railways")]
    [InlineData("LaneChanges")]
    [InlineData("River")]
    [InlineData("Flip")]
    [InlineData("KmWithoutBrake")]
    [InlineData("KmWithoutLaneChange")]
    public void AchievementCompletesPastItsEdgeOnce(string kind)
    {
        // Each case sets `achievement`, `play` (one event) and optionally `edge`. When `edge` is
        // null, the edge is two plays, which is count − 1 for the counts of 3.
        AchievementEvents events = AchievementEvents.Instance;
        Blackboard car = Car();
        SteerTween steer = car.GetComponent<SteerTween>();
        GameAchievement achievement = null;
        Action edge = null;
        Action play = null;
        switch (kind)
        {
            case "PoliceCrashes":
                achievement = new CollideWithCarAchievement(3, CarType.Police, Id, null);
                play = () =>
                {
                    // Every police play also fires a limo crash, so the test proves that only the
                    // matching car type counts.
                    events.FireCarCrash(CarType.Limo);
                    events.FireCarCrash(CarType.Police);
                };
                break;
            case "Crossroads":
                achievement = new CrossroadCountAchievement(3, Id, null);
                play = events.FireCrossroadCrossed;
                break;
            case "Railways":
                achievement = new RailwayCountAchievement(3, Id, null);
                play = events.FireRailwayCrossed;
                break;
            case "LaneChanges":
                achievement = new ChangeLineCountAchievement(3, Id, null);
                play = () => steer.Steer(1);
                break;
            case "River":
                achievement = new FlyToRiverAchievement(Id, null);
                // The river needs a single event, so its edge does nothing and the first play
                // completes it.
                edge = () => { };
                play = events.FireRiverTrigger;
                break;
            case "Flip":
                achievement = new CarFlipAchievement(Id, null);
                // 174 degrees is 6 away from upside down and must not count. 176 is 4 away and
                // must count.
                edge = () => Roll(car, 174f);
                play = () => Roll(car, 176f);
                break;
            case "KmWithoutBrake":
                achievement = new DistanceWithoutBrakeAchievement(1f, Id, null);
                edge = () =>
                {
                    // A stop at km 0.5 restarts the measure, so km 1.5 is exactly 1.0 since that
                    // reset, which is not yet past the 1.0 goal. Then 1.625 gives 1.125, which is
                    // past it.
                    Km(car, 0.5f);
                    events.FireMainCarStop();
                    Km(car, 1.5f);
                };
                play = () => Km(car, 1.625f);
                break;
            case "KmWithoutLaneChange":
                achievement = new DistanceWithoutChangingLineAchievement(1f, Id, null);
                edge = () =>
                {
                    Km(car, 0.5f);
                    // Here a lane change is what restarts the measure, with the same numbers as
                    // the brake case.
                    steer.Steer(1);
                    Km(car, 1.5f);
                };
                play = () => Km(car, 1.625f);
                break;
        }
        // Play starts before the edge runs, because the distance achievements measure from the
        // start of play.
        GameStateEvents.Instance.OnStartPlay();

        (edge ?? (() => { play(); play(); }))();
        // At the edge the achievement must still be open. The two plays that follow take it past
        // the edge and then past it again.
        Assert.False(achievement.Completed);
        string log = Output(() =>
        {
            play();
            play();
        });
        Assert.True(achievement.Completed);
        // The completion message has to appear exactly once, even though the second play is also
        // past the edge.
        Assert.Single(Regex.Matches(log, Regex.Escape("(" + Id + ")")));
    }

    [Fact]
    public void AchievementCountsAndCompletionSurviveANewRun()
    {
        // The achievement is created only to listen. Two crossings bring it to 2 of 3, and the
        // save makes that count outlast the reset.
        new CrossroadCountAchievement(3, Id, null);
        AchievementEvents.Instance.FireCrossroadCrossed();
        AchievementEvents.Instance.FireCrossroadCrossed();
        PlayerPrefs.Save();
        Engine.Reset();

        // A new instance after the reset must pick up the saved count of 2, so a single crossing
        // completes it.
        GameAchievement again = new CrossroadCountAchievement(3, Id, null);
        AchievementEvents.Instance.FireCrossroadCrossed();
        Assert.True(again.Completed);
        PlayerPrefs.Save();
        Engine.Reset();
        // A completed achievement stays completed when it is built again in a later run.
        Assert.True(new CrossroadCountAchievement(3, Id, null).Completed);
    }

    [Fact]
    public void GenerateCoinsPutsARowInsideTheSegmentOnlyInPlay()
    {
        // The car's x of 1.5 is the lane in which the coin row is expected (|x| = 1.5).
        Car().transform.position = new Vector3(1.5f, 0f, 0f);
        GameObject coin = Engine.Prefab("Coin");
        coin.AddComponent<BoxCollider>().isTrigger = true;
        GameObject level = new GameObject("Level");
        // The level stays inactive until its components are set, so `GenerateCoins` starts with
        // its fields already filled in.
        level.SetActive(false);
        level.AddComponent<XmlBehaviorTree>();
        GenerateCoins generate = level.AddComponent<GenerateCoins>();
        generate.StartChance = 1f;
        generate.CoinPrefab = coin;
        generate.NumbersOfCoins = new List<int> { 4 };
        level.SetActive(true);
        GameObject segment = new GameObject("Cross1_3");
        segment.transform.position = new Vector3(0f, 0f, 100f);
        // The segment is centred at z 100 with size 40, so it spans z 80 to 120. The coins must
        // fall strictly inside that, between 81 and 119.
        generate.blackboard.SetValue("Size", 40f);
        generate.blackboard.SetValue("LevelObject", segment);

        // Without "IsPlay" on the blackboard, generation fails and places nothing.
        Assert.Equal(ActionResult.Fail, generate.Process());
        generate.blackboard.SetValue("IsPlay", true);
        Assert.Equal(ActionResult.Success, generate.Process());
        // The query includes triggers because coins are trigger colliders. The sort by z makes
        // consecutive coins line up with index i.
        Collider[] coins = Physics.OverlapSphere(segment.transform.position, 40f, ~0, QueryTriggerInteraction.Collide);
        Array.Sort(coins, (a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
        Assert.Equal(4, coins.Length);
        for (int i = 0; i < coins.Length; i++)
        {
            Vector3 p = coins[i].transform.position;
            Assert.Equal(coins[0].transform.position.x, p.x);
            Assert.Equal(1.5f, Mathf.Abs(p.x));
            Assert.Equal(generate.CoinY, p.y);
            // The four coins are spaced 1 unit apart along z, in one line with a single x.
            Assert.Equal(coins[0].transform.position.z + i, p.z, 3);
            Assert.InRange(p.z, 81f, 119f);
        }
    }

    [Theory]
    [InlineData(1.5f, ActionResult.Fail, 1.5f, "")]
    [InlineData(1.25f, ActionResult.Success, 1.5f, "New Record 1.5")]
    public void SaveBestScoreOnlyOnAStrictlyLongerRun(float best, ActionResult result, float kept, string shown)
    {
        // The car's run is 1.5 km. A best of 1.5 is not beaten, because only a strictly longer run
        // counts. A best of 1.25 is beaten and becomes 1.5.
        Car().SetValue("Km", 1.5f);
        DistanceManager.Instance.BestDistance = best;
        Text top = new GameObject("TopKm").AddComponent<Text>();
        top.text = "";
        GameObject go = new GameObject("Car");
        // The object is inactive while its components are added, so that no component's Awake runs
        // before the others are attached.
        go.SetActive(false);
        go.AddComponent<XmlBehaviorTree>();
        go.AddComponent<FlurryLogEvent>();
        SaveBestScore save = go.AddComponent<SaveBestScore>();
        go.SetActive(true);

        Assert.Equal(result, save.Process());
        Assert.Equal(kept, DistanceManager.Instance.BestDistance);
        Assert.Equal(shown, top.text);
    }

    [Fact]
    public void GameOverHappensOncePerRun()
    {
        GameStateEvents state = GameStateEvents.Instance;
        int crashes = 0;
        int overs = 0;
        state.Crashed += () => crashes++;
        state.GameStateChanged += s => overs += s == GameState.GameOver ? 1 : 0;
        Car();
        // A game over before play has started is ignored.
        state.FireGameOver("before the start");
        Assert.False(Game.IsGameOver());

        state.OnStartPlay();
        state.FireGameOver("crash");
        // A second game over in the same run raises neither another crash nor another state
        // change.
        state.FireGameOver("crash again");
        Assert.True(Game.IsGameOver());
        Assert.Equal(1, crashes);
        Assert.Equal(1, overs);

        // The next run is the next car's.
        Car();
        state.OnStartPlay();
        Assert.Equal(GameState.Playing, state.State);
        state.FireGameOver("crash");
        Assert.Equal(2, crashes);
    }

    private static Pause MakePause(bool paused, bool countdown)
    {
        GameObject go = new GameObject("Pause");
        go.SetActive(false);
        go.AddComponent<XmlBehaviorTree>();
        Pause pause = go.AddComponent<Pause>();
        pause.PauseUI = new GameObject("PauseMenu");
        pause.PauseUI.SetActive(paused && !countdown);
        pause.DelayUI = new GameObject("Countdown");
        pause.DelayUI.SetActive(countdown);
        pause.PauseBtn = new GameObject("PauseButton").AddComponent<Toggle>();
        // The toggle is on only when the pause menu is showing, which matches the UI state set
        // just above.
        pause.PauseBtn.isOn = paused && !countdown;
        go.SetActive(true);
        if (paused)
        {
            // A paused start goes through `Stop`, so the time scale and UI match a real pause.
            pause.Stop();
        }
        return pause;
    }

    [Fact]
    public void PauseResumeAndRestart()
    {
        int built = 0;
        Engine.RegisterScene("main", () => built++);
        Pause pause = MakePause(false, false);
        var mixer = new AudioMixer();
        AudioToggle audio = pause.gameObject.AddComponent<AudioToggle>();
        // `Mixer` is a private field, so it is set by reflection. Its "SPitch" value shows whether
        // the sound is paused.
        typeof(AudioToggle).GetField("Mixer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(audio, mixer);
        Unpause unpause = pause.gameObject.AddComponent<Unpause>();
        RestartLevel restart = pause.gameObject.AddComponent<RestartLevel>();
        float pitch;

        pause.PauseBtn.onValueChanged.AddListener(on => pause.Togle());
        // Going to the background outside a run leaves the toggle off.
        Engine.Pause(true);
        Assert.False(pause.PauseBtn.isOn);
        GameStateEvents.Instance.OnStartPlay();
        // Going to the background in a run switches the toggle on, which the scene wires to Togle.
        Engine.Pause(true);
        // The toggle change is only seen after a step.
        Engine.Step();
        Assert.True(pause.PauseBtn.isOn);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.PauseUI.activeSelf);
        Assert.True(mixer.GetFloat("SPitch", out pitch) && pitch == 0f);
        // Switching the toggle off calls `Togle` through the listener, which shows the countdown
        // instead of resuming at once.
        pause.PauseBtn.isOn = false;
        Assert.True(pause.DelayUI.activeSelf);
        unpause.Process();
        // Time and pitch come back only after `Unpause` has run and one step has passed.
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(mixer.GetFloat("SPitch", out pitch) && pitch == 1f);

        restart.Restart();
        // Both restarts reload "main", and each load runs the registered builder once more.
        Assert.Equal(1, built);
        Assert.Equal(0, PlayerPrefs.GetInt("Restart", 0));
        restart.RestartFast();
        Assert.Equal(2, built);
        Engine.Reset();
        // Only `RestartFast` writes "Restart" = 1, and the reset shows that the value was
        // persisted.
        Assert.Equal(1, PlayerPrefs.GetInt("Restart", 0));
    }

    /// <summary>Resumes (countdown shown, still paused) only from the pause menu; else pauses.</summary>
    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, false, false)]
    [InlineData(true, true, true)]
    public void TogleResumesOnlyFromThePauseMenu(bool paused, bool countdown, bool menu)
    {
        // The cases are: not paused, which pauses; paused with the menu showing, which starts the
        // countdown; and already counting down, which goes back to the menu. In every case the
        // time scale stays 0.
        Pause pause = MakePause(paused, countdown);

        pause.Togle();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(menu, pause.PauseUI.activeSelf);
        Assert.Equal(menu, pause.PauseBtn.isOn);
        Assert.Equal(!menu, pause.DelayUI.activeSelf);
    }

    [Fact]
    public void AppsFlyerManagerIsOneAndSendsTheBuiltValues()
    {
        GameObject second = null;
        Engine.RegisterScene("Preloader", () => new GameObject("AppsFlyer").AddComponent<AppsFlyerManager>());
        Engine.RegisterScene("main", () => (second = new GameObject("AppsFlyer")).AddComponent<AppsFlyerManager>());
        SceneManager.LoadScene("Preloader");
        AppsFlyerManager manager = AppsFlyerManager.Instance;
        SceneManager.LoadScene("main");
        // Output is captured only for the first step after both scenes are loaded. That is where
        // the init log line is expected.
        string start = Output(() => Engine.Step());

        // The second manager's object is destroyed, and Unity's == on a destroyed object gives
        // true against null.
        Assert.True(second == null);
        Assert.True(manager != null);
        Assert.Same(manager, AppsFlyerManager.Instance);
        Assert.Contains("AppsFlyer.init YOUR_APPSFLYER_DEV_KEY", start);
        // If the first index equals the last index, init was logged exactly once across both
        // scenes.
        Assert.Equal(start.IndexOf("AppsFlyer.init"), start.LastIndexOf("AppsFlyer.init"));
        var product = new Product
        {
            definition = new ProductDefinition { storeSpecificId = "coins_1000" },
            metadata = new ProductMetadata { isoCurrencyCode = "EUR", localizedPrice = 1.99m }
        };
        // The product's store id, currency and price become af_id, af_currency and af_revenue, and
        // af_quantity is 1.
        Assert.Contains("AppsFlyer.trackRichEvent af_purchase {af_id=coins_1000, af_currency=EUR, af_revenue=1.99, af_quantity=1}",
            Output(() => manager.TrackIAP(product)));
        Assert.Contains("AppsFlyer.trackRichEvent ad_tap {reason=revive}", Output(() => manager.TrackAdTap("revive")));
    }
}
