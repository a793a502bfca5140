/*
 * Builds a reduced copy of the game's main scene and car prefabs in the test engine, then checks
 * driving, steering, camera, crash and tuning behaviour by feeding mouse input and stepping
 * frames. LoadMain registers a scene builder and loads it. Every later load runs the builder
 * again, making new UI objects, prefabs and field values, while PlayerPrefs carry saved settings
 * across loads. Car and Traffic assemble prefabs from the game's components, and the later tests
 * add only the few components one rule needs. Press and Swipe drive the touch controls through the
 * mouse.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main car, its controls and the camera (J5-J9, J13, J18) and the rules they rest on.
/// </summary>
public class CarTests : TestHost
{
    /// <summary>
    /// UI objects of the latest loaded main scene, replaced on each load; Car wires the game-over
    /// and pause objects into each new prefab.
    /// </summary>
    private GameObject _gameOver;
    private GameObject _pause;
    private GameObject _background;
    /// <summary>
    /// Counts OnStartAnimation calls across loads; the builder never resets it, so a reload that
    /// shows no intro leaves it unchanged.
    /// </summary>
    private int _intros;

    /// <summary>
    /// Inactive objects let a test add and configure components before any of them starts.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Box(string name, string tag, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// The parent is set before localPosition because the parent setter keeps the world position;
    /// setting localPosition afterwards makes x and z relative to the parent.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go;
    }

    private static XmlBehaviorTree AddTree(GameObject go, string name)
    {
        XmlBehaviorTree tree = go.AddComponent<XmlBehaviorTree>();
        tree.XmlTree = Tree(name);
        return tree;
    }

    private static void Add(GameObject go, params Type[] types)
    {
        Array.ForEach(types, type => go.AddComponent(type));
    }

    private static void Set(object target, string field, object value)
    {
        // Writes a non-public instance field by reflection; a wrong name makes GetField return
        // null and the call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void Press(bool down)
    {
        // Always presses at the same screen point, (500, 300), and Swipe drags from there.
        Input.mousePosition = new Vector3(500f, 300f, 0f);
        Input.SetMouseButton(0, down);
        // One frame so the controls see the new button state.
        Engine.Step();
    }

    private static void Swipe(int dir)
    {
        Press(true);
        // Drags 80 pixels left for dir -1 or right for 1, and holds for one frame before release.
        Input.mousePosition += new Vector3(80f * dir, 0f, 0f);
        Engine.Step();
        Press(false);
        // A second of frames at the default rate lets the lane change finish before the next swipe
        // or check.
        Engine.Step(60);
    }

    /// <summary>
    /// The example's main scene, smaller: the camera with its tree, the UI the car's tree uses, the
    /// title, and the spawner with two cars (Car0 up to 12, Car1 up to 15).
    /// </summary>
    private void LoadMain()
    {
        // Portrait decides which camera size the camera tree picks: 14 here, against 7 in
        // landscape.
        Screen.orientation = ScreenOrientation.Portrait;
        Engine.RegisterScene("main", () =>
        {
            // The camera stands 8 units behind, so its z is the camera's road position minus 8.
            GameObject camera = Make("Main Camera", null, 0f, -8f);
            camera.tag = SRTags.MainCamera;
            camera.AddComponent<Camera>();
            AddTree(camera, "Camera");
            camera.AddComponent<CameraMove>().HurryUpCameraSpeed = 1f;
            Add(camera, typeof(CameraOrthographic), typeof(SetOrtoSize), typeof(IfOrientationPortrait), typeof(IfOrientationLandscape));
            GameObject ui = Make("Canvas");
            Make("TopKm", ui).AddComponent<Text>();
            _gameOver = Make("GameOver", ui);
            _gameOver.SetActive(false);
            _pause = Make("PauseButton", ui);
            _background = Make("Background", ui);
            // The private TitleAppear fields are filled through Set, and the listener counts every
            // intro start.
            TitleAppear title = Make("TitleAppear", ui).AddComponent<TitleAppear>();
            Set(title, "Title", Make("Title", ui));
            Set(title, "AppearBackground", _background.AddComponent<Image>());
            Set(title, "EveryplayRecordBtn", Make("RecordVideo", ui));
            Set(title, "EveryplayStopRecordBtn", Make("StopVideo", ui));
            title.OnStartAnimation = new UnityEvent();
            title.OnStartAnimation.AddListener(() => _intros++);
            // Prefabs are made after _gameOver and _pause exist because Car wires them in; the
            // spawner at x 1.5 puts the spawned car at (1.5, 0, 0).
            Make("CarInstantiator", null, 1.5f).AddComponent<CarInstantiator>().Prefs = new List<GameObject> { Car("Car0", 12f), Car("Car1", 15f) };
        });
        SceneManager.LoadScene("main");
    }

    /// <summary>
    /// A main car prefab as the example makes it: body collider on a child, two wheels, both trees.
    /// </summary>
    private GameObject Car(string name, float maxSpeed)
    {
        // The root is tagged Player and carries the rigidbody and trees, while the collider sits
        // on the Body child tagged MainCar.
        GameObject car = Engine.Prefab(name);
        car.tag = SRTags.Player;
        car.AddComponent<Rigidbody>().mass = 100f;
        car.AddComponent<CarInput>();
        AddTree(car, "MainCar").GetComponent<Blackboard>().SetValue("Speed", 150f);
        AddTree(car, "MainCarSteer");
        GameObject body = Make("Body", car);
        body.tag = SRTags.MainCar;
        body.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
        List<WheelCollider> wheels = new List<WheelCollider>
        {
            Make("WheelL", car, -0.5f).AddComponent<WheelCollider>(), Make("WheelR", car, 0.5f).AddComponent<WheelCollider>()
        };
        car.AddComponent<MainCar>();
        WheelTorque torque = car.AddComponent<WheelTorque>();
        torque.Wheels = wheels;
        torque.StartPower = 8f;
        // maxSpeed becomes the VelocityClamp that the car settles at after release, 12 for Car0
        // and 15 for Car1, unless a saved MaxSpeed replaces it.
        car.AddComponent<VelocityLimit>().VelocityClamp = maxSpeed;
        BrakeWheelTorque brake = car.AddComponent<BrakeWheelTorque>();
        brake.wheels = wheels;
        brake.BrakePower = 5f;
        car.AddComponent<StopForce>().Force = 1f;
        // Only the left wheel leaves skid marks; the brake test looks for one under Wheels[0].
        Skidmark skid = wheels[0].gameObject.AddComponent<Skidmark>();
        skid.Colider = wheels[0];
        skid.SkidPref = Engine.Prefab("Skid");
        BackLight light = car.AddComponent<BackLight>();
        light.Lamp = Make("Lamp", car).AddComponent<MeshRenderer>();
        light.EnabledMaterial = new Material(Shader.Find("Lit"));
        IfCollideWith crash = car.AddComponent<IfCollideWith>();
        crash.Tags = new List<string> { SRTags.Enemy };
        crash.Exclude = new List<GameObject>();
        car.AddComponent<ShowGameOverUI>().Ui = _gameOver;
        car.AddComponent<HidePauseButton>().Ui = _pause;
        car.AddComponent<ShowPunchInContacts>().PunchPref = Engine.Prefab("Punch");
        Add(car, typeof(Player), typeof(CarMove), typeof(SteerTween), typeof(CarLogicBody), typeof(MainCarSounds), typeof(FlurryLogEvent),
            typeof(CalculateKm), typeof(ClampAngle), typeof(SaveBestScore), typeof(SaveCoins), typeof(ShakeCamera), typeof(ShowBestResult),
            typeof(StopExecution), typeof(IfGameOver), typeof(StartScreenTouch), typeof(StopScreenTouch), typeof(IfSwipeLeft), typeof(IfSwipeRight),
            typeof(SteerToLeft), typeof(SteerToRight), typeof(FireStartBrake), typeof(FireEndBrake), typeof(CarParametersInit));
        // The speed-up clip lasts one second, so within the 120 frames after release the engine is
        // back on the Move clip.
        car.GetComponent<MainCarSounds>().SpeedUpClip = new AudioClip { name = "SpeedUp", length = 1f };
        car.GetComponent<MainCarSounds>().MoveClip = new AudioClip { name = "Move" };
        return car;
    }

    /// <summary>
    /// A police traffic car as the example's pools hold it (no sensor), driving along its forward.
    /// </summary>
    private static GameObject Traffic(Vector3 position, float yaw)
    {
        // Built inactive and activated only after its trees and torque are set; yaw 180 makes it
        // face -z, head-on to the main car.
        GameObject car = Inactive("PoliceCar");
        car.tag = SRTags.Enemy;
        car.transform.position = position;
        car.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        car.AddComponent<Rigidbody>().mass = 100f;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 3f);
        AddTree(car, "Traffic").GetComponent<Blackboard>().SetValue("Speed", 120f);
        List<WheelCollider> wheels = new List<WheelCollider> { Make("Wheel", car).AddComponent<WheelCollider>() };
        WheelTorque torque = car.AddComponent<WheelTorque>();
        torque.Wheels = wheels;
        torque.StartPower = 7f;
        torque.CarType = CarType.Police;
        // A clamp of 7 keeps the traffic car to at most 7 units per second, which bounds how far
        // it can move in a second of frames.
        car.AddComponent<VelocityLimit>().VelocityClamp = 7f;
        car.AddComponent<BrakeWheelTorque>().wheels = wheels;
        car.AddComponent<IfTriggerStayWith>().Tags = new List<string> { SRTags.Stoper };
        Add(car, typeof(StopAtCrossroad), typeof(FireStartBrake), typeof(FireEndBrake), typeof(OnStart));
        car.SetActive(true);
        return car;
    }

    [Fact]
    public void MainSpawnsTheSelectedCarTunedAndPlaysTheIntroOnce()
    {
        // Index 1 picks Car1. Its saved MaxSpeed is keyed by the spawned clone's name, so 25
        // replaces the prefab's 15, while StartPower keeps the prefab's 8 because nothing is saved
        // for it.
        PlayerPrefs.SetInt("SelectedCar", 1);
        PlayerPrefs.SetFloat("Car1(Clone)_MaxSpeed", 25f);
        // With ShowStartAnimation at 1 the intro plays: the background shows and the music is
        // muted until the intro ends.
        PlayerPrefs.SetInt("ShowStartAnimation", 1);
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        music.mute = true;
        LoadMain();
        Engine.Step();

        MainCar car = MainCar.Instance;
        Assert.Equal("Car1(Clone)", car.name);
        Assert.Same(car.gameObject, Player.Instance);
        Assert.Equal(new Vector3(1.5f, 0f, 0f), car.CurrentPosition);
        Assert.Equal(25f, car.GetComponent<VelocityLimit>().VelocityClamp);
        Assert.Equal(8f, car.GetComponent<WheelTorque>().StartPower);
        Assert.Equal(1, _intros);
        Assert.True(_background.activeSelf && music.mute);

        // 280 frames, about 4.7 s, cover the intro; afterwards the background is hidden and the
        // music is unmuted.
        Engine.Step(280);
        Assert.False(_background.activeSelf || music.mute);
        // The reload builds a new TitleAppear with a new listener, so the count staying at 1 shows
        // that no second intro played.
        SceneManager.LoadScene("main");
        Engine.Step();
        Assert.Equal(1, _intros);
    }

    [Fact]
    public void ReleaseGoesUpToVelocityClampAndHoldBrakes()
    {
        LoadMain();
        int starts = 0;
        int goes = 0;
        int brakes = 0;
        GameStateEvents.Instance.GameStarted += () => starts++;
        AchievementEvents.Instance.MainCarStart += () => goes++;
        AchievementEvents.Instance.MainCarStop += () => brakes++;
        CarMove car = MainCar.Instance.GetComponent<CarMove>();
        // Until the first press and release nothing moves and the game has not started.
        Engine.Step(30);
        Assert.Equal(0f, car.Speed);
        Assert.False(GameStateEvents.Instance.IsGameStarted);

        Press(true);
        Press(false);
        AudioSource engine = car.GetComponent<AudioSource>();
        Assert.Equal("SpeedUp", engine.clip.name);
        Engine.Step(120);
        // Capped at 12 before each physics step, which may then add one step of push.
        Assert.InRange(car.Speed, 12f, 12.2f);
        // The speed-up clip has ended: the engine is back on its move loop.
        Assert.Equal("Move", engine.clip.name);
        Assert.True(GameStateEvents.Instance.IsGameStarted);

        Press(true);
        // 10 frames, about 0.17 s, is under SkidTime, so the wheel has no child yet;
        // GetComponentsInChildren includes the wheel itself, hence the minus one here and index 1
        // below.
        Engine.Step(10);
        Transform wheel = car.GetComponent<WheelTorque>().Wheels[0].transform;
        Assert.Equal(0, wheel.GetComponentsInChildren<Transform>().Length - 1);
        Engine.Step(50);
        // After 60 frames held, a full second, the brake has stopped the car.
        Assert.Equal(0f, car.Speed);
        // Held past SkidTime (0.3 s): a skid mark under the wheel, the brake light on.
        Assert.Equal("Skid(Clone)", wheel.GetComponentsInChildren<Transform>()[1].name);
        Assert.Same(car.GetComponent<BackLight>().EnabledMaterial, car.GetComponent<BackLight>().Lamp.sharedMaterial);
        Press(false);
        Engine.Step(120);
        Assert.InRange(car.Speed, 12f, 12.2f);
        // Two press and release pairs: the game starts once, but the start and stop events each
        // fire twice.
        Assert.Equal(1, starts);
        Assert.Equal(2, goes);
        Assert.Equal(2, brakes);
    }

    [Fact]
    public void ASwipeChangesOneLane()
    {
        LoadMain();
        int steers = 0;
        MainCar.Instance.GetComponent<CarSteer>().SteeringStarted += () => steers++;

        // Lanes are at x -1.5 and 1.5: the first left swipe crosses over, the second has nowhere
        // to go and starts no steering, and a right swipe returns.
        Swipe(-1);
        Assert.Equal(-1.5f, MainCar.Instance.CurrentPosition.x, 3);
        Assert.Equal(1, steers);
        Swipe(-1);
        Assert.Equal(-1.5f, MainCar.Instance.CurrentPosition.x, 3);
        Assert.Equal(1, steers);
        Swipe(1);
        Assert.Equal(1.5f, MainCar.Instance.CurrentPosition.x, 3);
        Assert.Equal(2, steers);
    }

    [Fact]
    public void CameraClosesOnTheCarAndFollowsTheOrientation()
    {
        LoadMain();
        Camera camera = Camera.main;
        CameraOrthographic ortho = camera.GetComponent<CameraOrthographic>();
        Engine.Step();
        // Portrait gives size 14 from the first frame.
        Assert.Equal(14f, camera.orthographicSize);
        Press(true);
        Press(false);
        Engine.Step(60);

        // RoadPosition before one more frame is the starting point of the expected step.
        float from = ortho.RoadPosition;
        Engine.Step();
        float car = MainCar.Instance.CurrentPosition.z;
        // HurryUpCameraSpeed 1, then a step of gap x dt x VelocityClamp 12 / MaxGap 10.
        from += Time.deltaTime;
        Assert.Equal(Mathf.MoveTowards(from, car, (car - from) * Time.deltaTime * 12f / 10f), ortho.RoadPosition, 4);
        // The camera follows at the -8 offset it was built with.
        Assert.Equal(ortho.RoadPosition - 8f, camera.transform.position.z, 4);

        // A change of orientation takes one frame to switch the size to 7, and back to 14.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Engine.Step();
        Assert.Equal(7f, camera.orthographicSize);
        Screen.orientation = ScreenOrientation.Portrait;
        Engine.Step();
        Assert.Equal(14f, camera.orthographicSize);
    }

    [Fact]
    public void HittingATrafficCarEndsTheRunOnce()
    {
        LoadMain();
        int crashes = 0;
        int overs = 0;
        CarType hit = CarType.Default;
        GameStateEvents.Instance.Crashed += () => crashes++;
        GameStateEvents.Instance.GameStateChanged += state => overs += state == GameState.GameOver ? 1 : 0;
        AchievementEvents.Instance.CarCrash += type => hit = type;
        Press(true);
        Press(false);
        // Same lane as the main car, 20 units ahead and facing it.
        Traffic(new Vector3(1.5f, 0f, 20f), 180f);
        // Steps until the first crash, for at most 3 s, so the next check sees the crash frame
        // itself.
        for (int i = 0; i < 180 && crashes == 0; i++)
        {
            Engine.Step();
        }
        // The crash frame shakes the camera off its line at x 0.
        Assert.NotEqual(0f, Camera.main.transform.position.x);

        // A further second for the game-over flow: one crash, one change to GameOver, the police
        // type passed on, the game-over UI shown, the pause button hidden and a punch effect
        // spawned.
        Engine.Step(60);
        Assert.Equal(GameState.GameOver, GameStateEvents.Instance.State);
        Assert.Equal(1, crashes);
        Assert.Equal(1, overs);
        Assert.Equal(CarType.Police, hit);
        Assert.True(_gameOver.activeSelf);
        Assert.False(_pause.activeSelf);
        Assert.NotNull(GameObject.Find("Punch(Clone)"));
    }

    [Fact]
    public void OverturningEndsTheRunLikeACrash()
    {
        LoadMain();
        Press(true);
        Press(false);
        Engine.Step(60);
        Blackboard car = MainCar.Instance.GetComponent<Blackboard>();
        // A 90 degree roll after a second of driving; the car's own logic has to end the run.
        MainCar.Instance.transform.eulerAngles = new Vector3(0f, 0f, 90f);
        Engine.Step(2);
        // The Km read two frames after the roll must not change over the next two seconds, and it
        // becomes the saved best distance.
        float km = car.GetValue<float>("Km");

        Engine.Step(120);
        Assert.Equal(GameState.GameOver, GameStateEvents.Instance.State);
        Assert.True(_gameOver.activeSelf);
        Assert.False(_pause.activeSelf);
        Assert.Equal(km, car.GetValue<float>("Km"));
        Assert.Equal(km, DistanceManager.Instance.BestDistance);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TrafficBrakesInAStoperZoneAndGoesOnWhenItLeaves(bool zoneDeactivated)
    {
        GameObject zone = Box("Stoper", SRTags.Stoper, new Vector3(0f, 0f, 6f));
        BoxCollider box = zone.GetComponent<BoxCollider>();
        // The trigger spans z 5.25 to 6.75 and x -1 to 1, in the path of a car that starts at the
        // origin and drives along +z.
        box.size = new Vector3(2f, 2f, 1.5f);
        box.isTrigger = true;
        GameObject car = Traffic(Vector3.zero, 0f);
        Blackboard blackboard = car.GetComponent<Blackboard>();
        // Within 2 s the car reaches the zone, brakes to a stop and sets Stop on its blackboard.
        Engine.Step(120);
        float stoppedAt = car.transform.position.z;
        Assert.Equal(0f, car.GetComponent<Rigidbody>().velocity.z);
        Assert.True(blackboard.GetValue<bool>("Stop"));

        // Leaving: the zone moves away, or (the rule) goes inactive without an exit message.
        if (zoneDeactivated)
        {
            zone.SetActive(false);
        }
        else
        {
            zone.transform.position = new Vector3(50f, 0f, 0f);
        }
        Engine.Step(60);
        Assert.False(blackboard.GetValue<bool>("Stop"));
        // At the clamp of 7 per second, one second allows up to 7 units, so more than 5 shows the
        // car drove on.
        Assert.True(car.transform.position.z > stoppedAt + 5f);
    }

    [Fact]
    public void CarSlidersShowApplyAndSaveTheTuningPerCar()
    {
        // A saved MaxSpeed for Car0 only, the car that spawns here.
        PlayerPrefs.SetFloat("Car0(Clone)_MaxSpeed", 20f);
        LoadMain();
        CarSliders panel = new GameObject("CarSliders").AddComponent<CarSliders>();
        // Each public field of CarSliders gets its own object holding a Text or a Slider, matching
        // the field's type.
        foreach (FieldInfo field in typeof(CarSliders).GetFields())
        {
            GameObject go = new GameObject(field.Name);
            field.SetValue(panel, field.FieldType == typeof(Text) ? go.AddComponent<Text>() : (object)go.AddComponent<Slider>());
            (field.GetValue(panel) as Slider)?.maxValue = 1000f;
        }
        // Value changes reach the panel only through these listeners, which are added here by
        // hand.
        panel.MaxSpeed.onValueChanged.AddListener(panel.OnMaxSpeedChange);
        panel.StartSpeed.onValueChanged.AddListener(panel.OnStartSpeedChange);
        Engine.Step();
        Assert.Equal(20f, panel.MaxSpeed.value);
        Assert.Equal(8f, panel.StartSpeed.value);
        Assert.Equal("Max Speed: 20", panel.MaxSpeedText.text);

        // Setting the slider applies the new start speed to the live car at once; OnSave then
        // stores it.
        panel.StartSpeed.value = 10f;
        Assert.Equal(10f, MainCar.Instance.GetComponent<WheelTorque>().StartPower);
        panel.OnSave();

        // After Engine.Reset and a fresh load, both tuned values come back from PlayerPrefs.
        Engine.Reset();
        LoadMain();
        Assert.Equal(10f, MainCar.Instance.GetComponent<WheelTorque>().StartPower);
        Assert.Equal(20f, MainCar.Instance.GetComponent<VelocityLimit>().VelocityClamp);
        // Car1 has nothing saved, so its prefab StartPower of 8 stands: tuning is kept per car.
        PlayerPrefs.SetInt("SelectedCar", 1);
        SceneManager.LoadScene("main");
        Assert.Equal(8f, MainCar.Instance.GetComponent<WheelTorque>().StartPower);
    }

    [Theory]
    [InlineData(-1f, -7.5f, ActionResult.Fail, 7)]
    [InlineData(1f, 0.5f, ActionResult.Fail, 0)]
    [InlineData(-1f, -5f, ActionResult.Success, 2)]
    [InlineData(1f, -5f, ActionResult.Success, 1)]
    public void CanMoveNextStopsAtBothEnds(float direction, float x, ActionResult result, int current)
    {
        GameObject row = new GameObject("Row");
        GameObject garage = Inactive("Garage");
        garage.AddComponent<XmlBehaviorTree>();
        CanMoveNext next = garage.AddComponent<CanMoveNext>();
        next.obj = row.transform;
        garage.SetActive(true);
        Blackboard blackboard = garage.GetComponent<Blackboard>();
        blackboard.SetValue("NumCars", 3);
        blackboard.SetValue("CurentCar", 7);
        blackboard.SetValue("Direction", direction);

        // Cases: at x -7.5 with direction -1 it fails and leaves CurentCar at 7; at 0.5 with
        // direction 1 it also fails but writes 0; at -5 it succeeds in either direction, writing 2
        // for -1 and 1 for 1.
        row.transform.position = new Vector3(x, 0f, 0f);

        Assert.Equal(result, next.Process());
        Assert.Equal(current, blackboard.GetValue<int>("CurentCar"));
    }

    [Fact]
    public void CameraMoveNeverMovesBackNorPassesTheCar()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        GameObject car = Inactive("Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<VelocityLimit>().VelocityClamp = 20f;
        car.AddComponent<Player>();
        car.SetActive(true);
        GameObject cam = Inactive("Camera");
        cam.AddComponent<XmlBehaviorTree>();
        CameraOrthographic ortho = cam.AddComponent<CameraOrthographic>();
        CameraMove move = cam.AddComponent<CameraMove>();
        cam.SetActive(true);
        // One frame lets the components start before Process is called by hand.
        Engine.Step();

        car.transform.position = new Vector3(0f, 0f, 10f);
        // Starting from 0 with the car 10 ahead, one Process reaches the car.
        move.Process();
        Assert.Equal(10f, ortho.RoadPosition);

        car.transform.position = new Vector3(0f, 0f, 5f);
        // With the car behind at 5, RoadPosition stays at 10.
        move.Process();
        Assert.Equal(10f, ortho.RoadPosition);

        // A step far longer than the gap stops at the car.
        ortho.Portrait.MaxGap = 0.001f;
        car.transform.position = new Vector3(0f, 0f, 12f);
        move.Process();
        Assert.Equal(12f, ortho.RoadPosition);
    }

    [Theory]
    [InlineData(59f, false)]
    [InlineData(61f, true)]
    [InlineData(299f, true)]
    [InlineData(301f, false)]
    public void ClampAngleOverturnsInsideItsWindowOnce(float roll, bool over)
    {
        // Puts the game into play before the car is built.
        GameStateEvents.Instance.OnStartPlay();
        int crashes = 0;
        GameStateEvents.Instance.Crashed += () => crashes++;
        GameObject car = Inactive("Car");
        car.tag = "Player";
        car.AddComponent<XmlBehaviorTree>();
        Rigidbody body = car.AddComponent<Rigidbody>();
        // Rotation starts frozen, and an overturn frees it.
        body.constraints = RigidbodyConstraints.FreezeRotation;
        car.AddComponent<ClampAngle>();
        Blackboard blackboard = car.GetComponent<Blackboard>();
        blackboard.SetValue("CanClampAngle", true);
        car.SetActive(true);

        // Rolls of 61 and 299 fall inside the overturn window, and 59 and 301 outside it. Over
        // five frames an overturn is reported once and CanClampAngle drops to false.
        car.transform.eulerAngles = new Vector3(0f, 0f, roll);
        Engine.Step(5);

        Assert.Equal(over ? 1 : 0, crashes);
        Assert.Equal(!over, blackboard.GetValue<bool>("CanClampAngle"));
        Assert.Equal(over ? RigidbodyConstraints.None : RigidbodyConstraints.FreezeRotation, body.constraints);
    }

    [Fact]
    public void IfCollideWithSkipsExcludedAndOtherTagsThenLatches()
    {
        // An Enemy at the car's spot, but listed in Exclude.
        GameObject excluded = Box("Excluded", "Enemy", Vector3.zero);
        GameObject car = Inactive("Car");
        car.AddComponent<XmlBehaviorTree>();
        // FreezeAll keeps the car in place while boxes are created around it.
        car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        car.AddComponent<BoxCollider>();
        IfCollideWith collide = car.AddComponent<IfCollideWith>();
        collide.Tags = new List<string> { "Enemy" };
        collide.Exclude = new List<GameObject> { excluded };
        car.SetActive(true);
        Engine.Step(2);
        Box("Wall", "Untagged", Vector3.zero);
        Engine.Step(2);
        // Touching only the excluded enemy and an untagged wall gives Fail.
        Assert.Equal(ActionResult.Fail, collide.Process());

        GameObject enemy = Box("Enemy", "Enemy", Vector3.zero);
        Engine.Step(2);
        // The enemy touches for two frames and is then moved away; after more frames against only
        // an untagged wall Process still succeeds, so the hit is latched.
        enemy.transform.position = new Vector3(0f, 0f, 50f);
        Box("Wall2", "Untagged", Vector3.zero);
        Engine.Step(2);

        Assert.Equal(ActionResult.Success, collide.Process());
        Assert.NotNull(car.GetComponent<Blackboard>().GetValue("Contacts"));
        // A hit also stores Contacts and releases all rigidbody constraints.
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        // Deactivating and reactivating clears the latch.
        car.SetActive(false);
        car.SetActive(true);
        Assert.Equal(ActionResult.Fail, collide.Process());
    }

    [Fact]
    public void CarParametersInitKeepsPrefabValuesWithoutSavedOnes()
    {
        // Saved keys are the object's name plus the setting: Car_MaxSpeed applies to this object
        // named Car, while the StartSpeed saved for Other does not.
        PlayerPrefs.SetFloat("Car_MaxSpeed", 30f);
        PlayerPrefs.SetFloat("Other_StartSpeed", 9f);
        GameObject car = Inactive("Car");
        car.AddComponent<XmlBehaviorTree>();
        car.AddComponent<Rigidbody>();
        VelocityLimit limit = car.AddComponent<VelocityLimit>();
        WheelTorque torque = car.AddComponent<WheelTorque>();
        torque.StartPower = 4f;
        BrakeWheelTorque brake = car.AddComponent<BrakeWheelTorque>();
        brake.BrakePower = 2f;
        car.GetComponent<Blackboard>().SetValue("Speed", 100f);
        car.AddComponent<CarParametersInit>();
        car.SetActive(true);

        // Settings with no saved key keep the values set on the components: 4, 2 and a Speed of
        // 100.
        Assert.Equal(30f, limit.VelocityClamp);
        Assert.Equal(4f, torque.StartPower);
        Assert.Equal(2f, brake.BrakePower);
        Assert.Equal(100f, car.GetComponent<Blackboard>().GetValue<float>("Speed"));
    }

    [Fact]
    public void CarInstantiatorSpawnsTheFirstCarForAnOutOfRangeIndex()
    {
        // Index 2 with only two prefabs falls back to the first one, Red.
        PlayerPrefs.SetInt("SelectedCar", 2);
        GameObject spawner = Inactive("Spawner");
        spawner.AddComponent<CarInstantiator>().Prefs = new List<GameObject> { Engine.Prefab("Red"), Engine.Prefab("Blue") };
        spawner.SetActive(true);

        GameObject car = GameObject.Find("Red(Clone)");
        Assert.NotNull(car);
        Assert.Null(GameObject.Find("Blue(Clone)"));
        // The spawner ends up as a child of the spawned car.
        Assert.Same(car.transform, spawner.transform.parent);
    }
}
