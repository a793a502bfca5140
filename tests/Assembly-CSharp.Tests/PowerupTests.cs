/*
 * Tests power-ups and turbo by building a main scene in which a car with a fixed forward velocity
 * drives into trigger pads carrying pick-ups, turbo or crossroad triggers. Run registers the
 * builder, loads the scene, steps one frame and starts play, so each test's road objects exist
 * before play begins; private serialized fields are filled by reflection through Set. Frame counts
 * are chosen from car speed and pad positions, and assertions read PowerupManager's active set and
 * the state its effects drive: armor, health, coins, turbo, the car's layer and material state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TypeReferences;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Power-ups (J14) and turbo (J15): the car drives into pick-ups.</summary>
public class PowerupTests : TestHost
{
    /// <summary>
    /// Assigned by Run's builder each time the main scene is built, so after a restart they point
    /// at the new car.
    /// </summary>
    private GameObject _car;
    /// <summary>
    /// The child holding the collider and the MainCar tag and layer; the ghost effect is expected
    /// to change its layer.
    /// </summary>
    private GameObject _body;

    /// <summary>
    /// GetField with Instance and NonPublic finds only fields declared on the runtime type, and
    /// returns null for an unknown name, so a misspelt name throws here.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Each effect Type is wrapped in a ClassTypeReference; the conflict lists start empty so a
    /// test can add to them, and the red blink colour is checked later.
    /// </summary>
    private static Powerup NewPowerup(float timeLength, params Type[] effects)
    {
        Powerup powerup = ScriptableObject.CreateInstance<Powerup>();
        powerup.TimeLength = timeLength;
        powerup.Effects = effects.Select(t => new ClassTypeReference(t)).ToList();
        powerup.ConflictWith = new List<Powerup>();
        powerup.ConflictWithGroup = new List<PowerupGroup>();
        powerup.BlinkColor = new Color(1f, 0f, 0f);
        return powerup;
    }

    /// <summary>
    /// A unit trigger box on the road's centre line at z, where the car, moving in +z from z 0,
    /// will enter it.
    /// </summary>
    private static GameObject Pad(string name, float z)
    {
        GameObject pad = new GameObject(name);
        pad.transform.position = new Vector3(0f, 0f, z);
        pad.AddComponent<BoxCollider>().isTrigger = true;
        return pad;
    }

    private static void Item(Powerup powerup, float z)
    {
        Pad("PowerupItem", z).AddComponent<PowerupItem>().Powerup = powerup;
    }

    /// <summary>A started run: the manager, the car driving from z 0, road's things.</summary>
    private void Run(float speed, Action road)
    {
        Engine.RegisterScene("main", () =>
        {
            GameObject manager = new GameObject("PowerupManager");
            PowerupManagerSettings settings = ScriptableObject.CreateInstance<PowerupManagerSettings>();
            settings.ActivateBlinkTime = 0.2f;
            settings.DeactivateBlinkTime = 0.2f;
            // Blink times of 0.2 s, 12 frames at 1/60 s, separate the Blink and Ghost states
            // checked later.
            Set(manager.AddComponent<PowerupManager>(), "_settings", settings);
            Set(manager.GetComponent<PowerupManager>(), "_ghostSound", manager.AddComponent<GhostSound>());

            // The car carries the Player tag while its child body carries MainCar; both are used
            // by the powerup components.
            _car = new GameObject("Car") { tag = SRTags.Player };
            _car.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
            _body = new GameObject("Body") { tag = SRTags.MainCar, layer = SRLayers.MainCar };
            _body.transform.parent = _car.transform;
            _body.AddComponent<BoxCollider>();
            // 25 is the amount the insurance test expects in coins and in the reward text.
            _car.AddComponent<MainCar>().InsuranceCost = 25;
            _car.AddComponent<CarLogicBody>();
            _car.AddComponent<MainCarMaterialSwitcher>();
            // Road objects are built inside the scene builder so they belong to the loaded scene
            // and are rebuilt on reload.
            road();
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("main");
        // One frame lets the new components start before OnStartPlay switches the game to play.
        Engine.Step();
        GameStateEvents.Instance.OnStartPlay();
    }

    private static bool Active(Powerup powerup)
    {
        return PowerupManager.Instance.IsPowerupActive(powerup);
    }

    [Fact]
    public void PickUpStartsEffectsForTimeLength()
    {
        // One second of four effects together, each checked below.
        Powerup ghost = NewPowerup(1f, typeof(PEArmor), typeof(PEHealth), typeof(PEMainCarMovesThroughCars), typeof(PEVisualGhost));
        Run(10f, () => Item(ghost, 3f));
        MainCarMaterialSwitcher look = _car.GetComponent<MainCarMaterialSwitcher>();

        // At 10 units/s the car reaches the pad at z 3 after about 18 frames, so 20 frames are
        // past the pick-up.
        Engine.Step(20);
        Assert.True(Active(ghost));
        Assert.Null(GameObject.Find("PowerupItem"));
        // Straight after activation the car blinks in the powerup's colour; 20 frames later, past
        // the 0.2 s blink, it shows the ghost look.
        Assert.Equal(MainCarMaterialState.Blink, look.State);
        Assert.Equal(new Color(1f, 0f, 0f), look.BlinkColor);
        Assert.Equal(1, ArmorManager.Instance.Armor);
        Assert.Equal(1, HealthManager.Instance.Health);
        Assert.Equal((int)SRLayers.GhostMainCar, _body.layer);
        Assert.True(_car.GetComponent<CarLogicBody>().DisableCollisionTrigger);

        Engine.Step(20);
        Assert.Equal(MainCarMaterialState.Ghost, look.State);
        Assert.True(PowerupManager.Instance.GetComponent<GhostSound>().enabled);

        // end is when the powerup runs out; the loop stops within 1.5 frames of it, still inside
        // the deactivation blink, and two more steps cross it.
        float end = PowerupManager.Instance.PowerupActivationTime(ghost) + ghost.TimeLength;
        while (Time.time + 1.5f * Engine.FrameTime < end)
        {
            Engine.Step();
        }
        Assert.True(Active(ghost));
        Assert.Equal(MainCarMaterialState.Blink, look.State);
        Engine.Step(2);
        Assert.False(Active(ghost));
        // Every change made on pick-up is expected to be undone at the end.
        Assert.Equal((int)SRLayers.MainCar, _body.layer);
        Assert.False(_car.GetComponent<CarLogicBody>().DisableCollisionTrigger);
        Assert.Equal(MainCarMaterialState.Normal, look.State);
        Assert.False(PowerupManager.Instance.GetComponent<GhostSound>().enabled);
    }

    [Fact]
    public void CrashEndsEndOnCrashPowerupsAndInsurancePays()
    {
        // Only insurance ends on a crash; armor, with the same long TimeLength, must survive it.
        Powerup insurance = NewPowerup(100f, typeof(PEInsuranceAfterCrash));
        insurance.EndOnCrash = true;
        Powerup armor = NewPowerup(100f, typeof(PEArmor));
        // The coin shower prefab is served under the resource path the insurance effect loads.
        Engine.RegisterAsset("Effects/InsuranceCoinShower", Engine.Prefab("InsuranceCoinShower"));
        Run(10f, () =>
        {
            Item(insurance, 3f);
            Item(armor, 5f);
            // A solid, non-trigger collider tagged Enemy at z 12, so the car hits it instead of
            // passing through.
            GameObject traffic = Pad("Traffic", 12f);
            traffic.tag = SRTags.Enemy;
            traffic.GetComponent<BoxCollider>().isTrigger = false;
            traffic.AddComponent<Blackboard>();
            traffic.AddComponent<WheelTorque>().Wheels = new List<WheelCollider>();
        });

        // 45 frames put the car at z 7.5, past both pick-ups but short of the traffic.
        Engine.Step(45);
        Assert.True(Active(insurance) && Active(armor));
        Assert.Equal(0, CoinsManager.Instance.Coins);

        // After 75 frames the car is at z 12.5 and has hit the traffic.
        Engine.Step(30);
        Assert.Equal(GameState.GameOver, GameStateEvents.Instance.State);
        Assert.False(Active(insurance));
        Assert.True(Active(armor));
        // Coins equal the car's InsuranceCost of 25.
        Assert.Equal(25, CoinsManager.Instance.Coins);
        Assert.Equal(_car.transform, GameObject.Find("InsuranceCoinShower(Clone)").transform.parent);
        Assert.Equal("+25", VideoRewardAnimation.Instance.GetComponent<Text>().text);
    }

    [Fact]
    public void ARestartKeepsThePowerupsWorking()
    {
        Powerup armor = NewPowerup(100f, typeof(PEArmor));
        Run(10f, () =>
        {
            Item(armor, 3f);
            GameObject gate = Pad("Gate", 50f);
            // The gate's collider starts disabled; at z 50 the car never reaches it, so only the
            // armor effect can enable it.
            gate.GetComponent<BoxCollider>().enabled = false;
            Set(gate.AddComponent<ChangeColliderStateOnPowerupEffect>(), "PowerupEffectTypes", new[] { new ClassTypeReference(typeof(PEArmor)) });
        });
        Engine.Step(30);
        // The restart rebuilds the scene through the same builder, with a new car and a new item.
        new GameObject("Restart").AddComponent<RestartLevel>().Restart();
        Engine.Step(30);

        Assert.True(Active(armor));
        // The test expects two armor after the restart and the second pick-up.
        Assert.Equal(2, ArmorManager.Instance.Armor);
        // Find returns the gate of the rebuilt scene.
        Assert.True(GameObject.Find("Gate").GetComponent<BoxCollider>().enabled);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ConflictingPowerupEndsTheOther(bool byGroup)
    {
        Powerup first = NewPowerup(100f, typeof(PECoinsX2));
        Powerup other = NewPowerup(100f, typeof(PECoinsX3));
        Powerup second = NewPowerup(100f, typeof(PECoinsX5));
        // The conflict is set either directly on second or through a group holding first; both
        // must behave alike.
        if (byGroup)
        {
            PowerupGroup group = ScriptableObject.CreateInstance<PowerupGroup>();
            group.Powerups = new List<Powerup> { first };
            second.ConflictWithGroup.Add(group);
        }
        else
        {
            second.ConflictWith.Add(first);
        }
        Run(10f, () =>
        {
            Item(first, 3f);
            Item(other, 5f);
            Item(second, 7f);
        });

        // At z 5 the car has taken first and other but not second at z 7.
        Engine.Step(30);
        Assert.True(Active(first) && Active(other) && !Active(second));
        // At z 10 second is taken; it ends first, which it conflicts with, and leaves other
        // running.
        Engine.Step(30);
        Assert.False(Active(first));
        // The effect itself is expected inactive, not just the powerup.
        Assert.False(PowerupManager.Instance.GetPowerupEffect<PECoinsX2>().IsActive);
        Assert.True(Active(other) && Active(second));
    }

    [Fact]
    public void GeneratorRefusesActivePowerupAndRetriesFurtherOn()
    {
        Powerup powerup = NewPowerup(0.5f, typeof(PECoinsX7));
        GameObject prefab = Engine.Prefab("Pick-up");
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.AddComponent<PowerupItem>().Powerup = powerup;
        // Speed 0, so the car moves only when the test sets its position.
        Run(0f, () =>
        {
            PowerupGenerator generator = new GameObject("PowerupGenerator").AddComponent<PowerupGenerator>();
            Set(generator, "_distanceBetweenPowerups", new MinMaxFloat { Min = 20f, Max = 20f });
            Set(generator, "_powerupPrefabs", new List<PowerupItem> { prefab.GetComponent<PowerupItem>() });
            Set(generator, "_debugPrefabs", new List<PowerupItem>());
        });
        // Activated directly, without a pick-up, so the generator sees it active from the start.
        PowerupManager.Instance.ActivatePowerup(powerup);

        // Due at 50 (60 ahead - 30 + 20); refused at 60, due again 10 further on.
        Engine.Step(40);
        // 40 frames, about 0.67 s, exceed the 0.5 s TimeLength, so it has ended.
        Assert.False(Active(powerup));
        Assert.Null(GameObject.Find("Pick-up(Clone)"));

        // Moving the car 5 forward makes the generator try again.
        _car.transform.position = new Vector3(0f, 0f, 5f);
        Engine.Step();
        // The pick-up lands 60 ahead of the car's z of 5, at 65.
        Assert.Equal(65f, GameObject.Find("Pick-up(Clone)").transform.position.z);
    }

    [Fact]
    public void TurboPadSwitchesTurboOnAndOff()
    {
        SpriteRenderer gradient = null;
        SpriteRenderer[] lights = null;
        GameObject flame = null;
        bool? turbo = null;
        Run(10f, () =>
        {
            flame = new GameObject("TurboFlame");
            flame.AddComponent<EnableByTurbo>();
            GameObject pad = Pad("TurboPad", 3f);
            pad.AddComponent<TurboPowerupItem>();
            gradient = pad.AddComponent<SpriteRenderer>();
            lights = Enumerable.Range(0, 4).Select(i => new GameObject("Light" + i).AddComponent<SpriteRenderer>()).ToArray();
            TurboItemAnimation animation = pad.AddComponent<TurboItemAnimation>();
            Set(animation, "_gradient", gradient);
            Set(animation, "_lightedElements", lights);
            Set(animation, "_defaultColors", Enumerable.Repeat(Color.white, 4).ToArray());
            Set(animation, "_turnOffColor", Color.black);
        });
        // Subscribed after Run; turbo stays null until the first switch and then holds the latest
        // value.
        TurboManager.Instance.TurboSwitch += on => turbo = on;
        Assert.False(flame.activeSelf);

        // At 10 units/s the pad at z 3 is passed within 20 frames.
        Engine.Step(20);
        Assert.True(turbo);
        Assert.True(flame.activeSelf);

        // A second later the pad's animation has turned off: gradient transparent and every light
        // the turn-off colour.
        Engine.Step(60);
        Assert.Equal(0f, gradient.color.a);
        Assert.All(lights, light => Assert.Equal(Color.black, light.color));

        Engine.Step(120);
        // After two more seconds turbo has switched off and the flame is hidden again.
        Assert.False(turbo);
        Assert.False(flame.activeSelf);
    }

    /// <summary>
    /// A trigger pad named "Stoper" with a CrossroadTrigger; the returned collider's enabled flag
    /// is what the test reads.
    /// </summary>
    private static BoxCollider Crossroad(bool mainRoad, float distance, float z)
    {
        CrossroadTrigger trigger = Pad("Stoper", z).AddComponent<CrossroadTrigger>();
        Set(trigger, "_placedOnMainCarRoad", mainRoad);
        Set(trigger, "_distanceToMainCarToActivate", distance);
        return trigger.GetComponent<BoxCollider>();
    }

    [Fact]
    public void CrossroadTriggersFollowTheirPowerupsWithinTheirDistance()
    {
        Powerup crossroads = NewPowerup(1f, typeof(PECarsStopBeforeCrossroad), typeof(PEOncomingCarsDontStopBeforeCrossroad));
        BoxCollider mainRoad = null, near = null, far = null, never = null;
        // Console.Error is swapped for a StringWriter during Run to capture what the scene build
        // writes, and restored straight after.
        TextWriter console = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        Run(10f, () =>
        {
            Item(crossroads, 2f);
            mainRoad = Crossroad(true, 0f, 30f);
            near = Crossroad(false, 20f, 15f);
            far = Crossroad(false, 20f, 300f);
            never = Crossroad(false, 0f, 40f);
            Set(never.GetComponent<CrossroadTrigger>(), "_alwaysDeactivated", true);
        });
        Console.SetError(console);
        // One always deactivated is gone at once, and quietly.
        Assert.True(never == null);
        Assert.DoesNotContain("CrossroadTrigger", errors.ToString());
        // Before the pick-up the main-road trigger is on and the side-road one off.
        Engine.Step(2);
        Assert.True(mainRoad.enabled);
        Assert.False(near.enabled);

        // After 20 frames the car, near z 3.3, has the powerup: the main-road trigger is off, near
        // at z 15 is within its 20 of the car and on, far at z 300 stays off.
        Engine.Step(18);
        Assert.True(Active(crossroads));
        Assert.False(mainRoad.enabled);
        Assert.True(near.enabled);
        Assert.False(far.enabled);

        // 80 frames in all, about 1.33 s, are past the 1 s TimeLength, so each trigger is back to
        // its state before the pick-up.
        Engine.Step(60);
        Assert.False(Active(crossroads));
        Assert.True(mainRoad.enabled);
        Assert.False(near.enabled);
    }
}
