using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The main car, its controls and the camera (J5-J9, J13, J18) and the rules they rest on.
/// </summary>
public class CarTests : TestHost
{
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
        Engine.Step();

        car.transform.position = new Vector3(0f, 0f, 10f);
        move.Process();
        Assert.Equal(10f, ortho.RoadPosition);

        car.transform.position = new Vector3(0f, 0f, 5f);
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
        GameStateEvents.Instance.OnStartPlay();
        int crashes = 0;
        GameStateEvents.Instance.Crashed += () => crashes++;
        GameObject car = Inactive("Car");
        car.tag = "Player";
        car.AddComponent<XmlBehaviorTree>();
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.FreezeRotation;
        car.AddComponent<ClampAngle>();
        Blackboard blackboard = car.GetComponent<Blackboard>();
        blackboard.SetValue("CanClampAngle", true);
        car.SetActive(true);

        car.transform.eulerAngles = new Vector3(0f, 0f, roll);
        Engine.Step(5);

        Assert.Equal(over ? 1 : 0, crashes);
        Assert.Equal(!over, blackboard.GetValue<bool>("CanClampAngle"));
        Assert.Equal(over ? RigidbodyConstraints.None : RigidbodyConstraints.FreezeRotation, body.constraints);
    }

    [Fact]
    public void IfCollideWithSkipsExcludedAndOtherTagsThenLatches()
    {
        GameObject excluded = Box("Excluded", "Enemy", Vector3.zero);
        GameObject car = Inactive("Car");
        car.AddComponent<XmlBehaviorTree>();
        car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        car.AddComponent<BoxCollider>();
        IfCollideWith collide = car.AddComponent<IfCollideWith>();
        collide.Tags = new List<string> { "Enemy" };
        collide.Exclude = new List<GameObject> { excluded };
        car.SetActive(true);
        Engine.Step(2);
        Box("Wall", "Untagged", Vector3.zero);
        Engine.Step(2);
        Assert.Equal(ActionResult.Fail, collide.Process());

        GameObject enemy = Box("Enemy", "Enemy", Vector3.zero);
        Engine.Step(2);
        enemy.transform.position = new Vector3(0f, 0f, 50f);
        Box("Wall2", "Untagged", Vector3.zero);
        Engine.Step(2);

        Assert.Equal(ActionResult.Success, collide.Process());
        Assert.NotNull(car.GetComponent<Blackboard>().GetValue("Contacts"));
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        car.SetActive(false);
        car.SetActive(true);
        Assert.Equal(ActionResult.Fail, collide.Process());
    }

    [Fact]
    public void IfTriggerStayWithTakesADeactivatedTriggerAsLeft()
    {
        GameObject car = Inactive("Car");
        car.AddComponent<XmlBehaviorTree>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<FireStartBrake>();
        car.AddComponent<FireEndBrake>();
        car.AddComponent<IfTriggerStayWith>().Tags = new List<string> { "Stoper" };
        car.SetActive(true);
        Blackboard blackboard = car.GetComponent<Blackboard>();
        GameObject zone = Box("Zone", "Stoper", Vector3.zero);
        zone.GetComponent<BoxCollider>().isTrigger = true;
        Engine.Step(2);
        Assert.True(blackboard.GetValue<bool>("Stop"));

        zone.SetActive(false);
        Engine.Step(2);
        Assert.False(blackboard.GetValue<bool>("Stop"));
    }

    [Fact]
    public void CarParametersInitKeepsPrefabValuesWithoutSavedOnes()
    {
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

        Assert.Equal(30f, limit.VelocityClamp);
        Assert.Equal(4f, torque.StartPower);
        Assert.Equal(2f, brake.BrakePower);
        Assert.Equal(100f, car.GetComponent<Blackboard>().GetValue<float>("Speed"));
    }

    [Fact]
    public void CarInstantiatorSpawnsTheFirstCarForAnOutOfRangeIndex()
    {
        PlayerPrefs.SetInt("SelectedCar", 2);
        GameObject spawner = Inactive("Spawner");
        spawner.AddComponent<CarInstantiator>().Prefs = new List<GameObject> { Engine.Prefab("Red"), Engine.Prefab("Blue") };
        spawner.SetActive(true);

        GameObject car = GameObject.Find("Red(Clone)");
        Assert.NotNull(car);
        Assert.Null(GameObject.Find("Blue(Clone)"));
        Assert.Same(car.transform, spawner.transform.parent);
    }
}
