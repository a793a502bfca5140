/*
 * Tests the road generator's behaviour-tree actions and the scenery that depends on the chosen
 * environment. Segment scenes are builders that create a named root with an inactive child, so
 * loading, renaming, repositioning and activating segments can be observed; Action<T> gives a
 * single action whose tree runs nothing, so a test calls Process itself and feeds the blackboard
 * by hand. EnterScene builds one scene for the environment stored under "DayTime" in PlayerPrefs,
 * and the last tests drive particles, planes and steam only through frame steps. Private fields
 * are set by reflection through Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The endless road (J12), environment variants (J19) and scenery (J20).</summary>
public class RoadTests : TestHost
{
    private static void Set(object target, string field, object value)
    {
        // Finds only non-public instance fields declared on the runtime type; an unknown name
        // makes GetField return null and this line throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void Load(Action build)
    {
        // Every test's own scene goes through this single name.
        Engine.RegisterScene("RoadTests", build);
        SceneManager.LoadScene("RoadTests");
    }

    /// <summary>A segment scene: a root named after it, a hidden child.</summary>
    private static void Segment(string name)
    {
        Engine.RegisterScene(name, () =>
        {
            // The child starts inactive; the level tree is expected to make it active after
            // placing the segment.
            GameObject child = new GameObject("Road");
            child.transform.parent = new GameObject(name).transform;
            child.SetActive(false);
        });
    }

    private static SelectRandomLevel.Level Level(string name, float size, int min = 0, int max = int.MaxValue)
    {
        // The defaults, 0 to int.MaxValue, put no complexity bound on the level.
        return new SelectRandomLevel.Level { Name = name, Size = size, ComplexyMin = min, ComplexyMax = max };
    }

    /// <summary>An action on an object whose tree runs nothing.</summary>
    private static T Action<T>() where T : BTAction
    {
        GameObject go = new GameObject(typeof(T).Name);
        // XmlBehaviorTree is added first; as the garage test also relies on, it brings a
        // Blackboard, which T's blackboard then uses.
        go.AddComponent<XmlBehaviorTree>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void LevelTreeLoadsPlacesAndRemovesSegments()
    {
        // LoadOperation is static, so it is cleared before the tree runs.
        LevelLoad.LoadOperation = null;
        Segment("Straight");
        Segment("Short");
        Segment("Curve");
        Rigidbody player = null;
        GameObject startScene = null;
        Blackboard board = null;
        Load(() =>
        {
            player = new GameObject("Player").AddComponent<Rigidbody>();
            player.gameObject.AddComponent<Player>();
            startScene = new GameObject("Start") { tag = SRTags.StartScene };
            GameObject level = new GameObject("Level");
            level.AddComponent<XmlBehaviorTree>().XmlTree = Tree("Level");
            SelectRandomLevel select = level.AddComponent<SelectRandomLevel>();
            select.StartSegmentCount = 2;
            select.StraightLevels = new List<SelectRandomLevel.Level> { Level("Straight", 40f), Level("Short", 20f) };
            select.Levels = new List<SelectRandomLevel.Level> { Level("Curve", 30f) };
            // Every action the Level tree uses is added as a component on the same object as the
            // tree.
            foreach (Type action in new[] { typeof(IfTargetFast), typeof(RemoveLoadedScene), typeof(IfPlay), typeof(LevelLoad),
                typeof(FindLevelGameObgect), typeof(RenameLevelObject), typeof(RepositionLevel), typeof(MakeChildrenActive),
                typeof(IfLoadNewLevel), typeof(GenerateCoins), typeof(OptLevelGenerator) })
            {
                level.AddComponent(action);
            }
            level.GetComponent<GenerateCoins>().NumbersOfCoins = new List<int> { 3 };
            board = level.GetComponent<Blackboard>();
        });

        // Before play seven segments load, then loading holds off.
        Engine.Step(30);
        GameObject[] segments = board.GetValue<Queue<GameObject>>("LoadedObjects").ToArray();
        Assert.Equal(7, segments.Length);
        Assert.Equal(7, OptLevelGenerator.Instance.LoadedSectors);
        // The near end of the first segment; each segment is centred half its size past the
        // running edge, e.g. Straight_1 at 8 + 20 = 28, the next edge 48.
        float edge = 8f;
        for (int i = 0; i < segments.Length; i++)
        {
            string name = segments[i].name.Split('_')[0];
            // Before play only straight levels are picked, so anything not named Straight is
            // Short, of size 20.
            float size = name == "Straight" ? 40f : 20f;
            // Each segment's name gets "_" and its load count from 1.
            Assert.Equal(name + "_" + (i + 1), segments[i].name);
            Assert.Equal(edge + size / 2f, segments[i].transform.position.z);
            Assert.True(segments[i].transform.Cast<Transform>().Single().gameObject.activeSelf);
            edge += size;
        }

        // The first segment goes, with the start scene, once the car is more than 60 past it.
        player.velocity = new Vector3(0f, 0f, 30f);
        // The loop stops within a unit of removeAt; at 30 units/s a frame moves 0.5, so the car
        // stops just short of 60 past.
        float removeAt = segments[0].transform.position.z + 60f;
        while (player.transform.position.z + 1f < removeAt)
        {
            Engine.Step();
        }
        // A destroyed object converts to false, so these check both still exist.
        Assert.True(segments[0] && startScene);
        // Six more frames carry the car past 60, and both go.
        Engine.Step(6);
        Assert.False(segments[0] || startScene);
        Assert.True(segments[1]);

        // In play the freed place is filled.
        Engine.Step(30);
        Assert.Equal(8, OptLevelGenerator.Instance.LoadedSectors);
        Assert.EndsWith("_8", board.GetValue<Queue<GameObject>>("LoadedObjects").Last().name);
    }

    [Fact]
    public void SelectRandomLevelKeepsToStraightThenComplexity()
    {
        // Called directly, with no tree, so the loop stands in for the tree by writing back
        // PreviousLevel and LevelsLoaded after each pick.
        SelectRandomLevel select = Action<SelectRandomLevel>();
        select.StartSegmentCount = 2;
        select.StraightLevels = new List<SelectRandomLevel.Level> { Level("A", 40f), Level("B", 40f), Level("C", 40f) };
        select.Levels = new List<SelectRandomLevel.Level> { Level("Easy", 40f, 0, 3), Level("Hard", 40f, 4) };
        Blackboard board = select.blackboard;
        var picked = new List<string>();
        for (int i = 0; i < 40; i++)
        {
            if (i == 20)
            {
                // Picks from i 20 on are made in play.
                board.SetValue("IsPlay", true);
            }
            select.Process();
            string level = board.GetValue<string>("Level");
            picked.Add(level);
            board.SetValue("PreviousLevel", level);
            board.SetValue("LevelsLoaded", i + 1);
        }

        // The 20 picks before play use only A and B.
        Assert.All(picked.Take(20), level => Assert.Contains(level, new[] { "A", "B" }));
        // Steps count from the last start segment: the 21st pick is step 1.
        for (int i = 20; i < 40; i++)
        {
            Assert.NotEqual(picked[i - 1], picked[i]);
            // Steps 1 to 3 are never Hard and later steps never Easy: i 20 is step 1, i 23 is step
            // 4.
            Assert.NotEqual(i - 19 <= 3 ? "Hard" : "Easy", picked[i]);
        }
        Assert.Contains("Hard", picked);
        // C never appears before play, so it must come from a pick in play.
        Assert.Contains("C", picked);
    }

    [Theory]
    [InlineData(39f, true)]
    [InlineData(40f, false)]
    [InlineData(170f, false)]
    public void RemoveLoadedSceneOnlyBeyond60Behind(float segmentZ, bool removed)
    {
        // Worked cases with the player at z 100: a segment at 39 is 61 behind and goes, at 40
        // exactly 60 behind it stays, at 170 it is ahead.
        new GameObject("Player").AddComponent<Player>().transform.position = new Vector3(0f, 0f, 100f);
        RemoveLoadedScene remove = Action<RemoveLoadedScene>();
        GameObject segment = new GameObject("Segment_1");
        segment.transform.position = new Vector3(0f, 0f, segmentZ);
        GameObject next = new GameObject("Segment_2");
        remove.blackboard.SetValue("LoadedObjects", new Queue<GameObject>(new[] { segment, next }));

        remove.Process();
        // Unity destroys objects at the end of a frame, so one step is needed before the check.
        Engine.Step();
        // The next segment in the queue is always left alone.
        Assert.Equal(removed, segment == null);
        Assert.True(next);
    }

    [Theory]
    [InlineData(15, "Mid")]
    [InlineData(150, "High")]
    [InlineData(110, "Low")]
    public void ElectricPoleVariantBySectorCount(int sectors, string variant)
    {
        GameObject level = new GameObject("Level");
        level.AddComponent<Blackboard>().SetValue("LevelsLoaded", sectors);
        level.AddComponent<OptLevelGenerator>();
        GameObject pole = new GameObject("Pole");
        // Inactive while the variants are set, so they are in place when activation starts the
        // component.
        pole.SetActive(false);
        pole.AddComponent<ElectricPole>().VariantsPrefabs = new[] { 10, 20, 100 }.Select((max, i) =>
            new ElectricPole.PoleVariant { maxScore = max, Prefab = Engine.Prefab(new[] { "Low", "Mid", "High" }[i]) }).ToArray();
        pole.SetActive(true);

        // The chosen prefab is expected as the pole's only child, named with Unity's "(Clone)"
        // suffix.
        Assert.Equal(variant + "(Clone)", pole.transform.Cast<Transform>().Single().name);
    }

    /// <summary>
    /// Shared by EnterScene and the tests: the textures and meshes to compare against, and the
    /// renderers and components built in the scene.
    /// </summary>
    private Texture2D _day = new Texture2D(1, 1);
    private Texture2D _evening = new Texture2D(1, 1);
    private Texture2D _other = new Texture2D(1, 1);
    private Mesh _dayMesh = new Mesh();
    private Mesh _eveningMesh = new Mesh();
    private Material _lit;
    private Material _unlit;
    private Renderer _house;
    private Renderer _window;
    private Renderer _car;
    private BackLight _light;
    private MeshFilter _lamp;

    private static Material Material(Texture texture)
    {
        // A Standard-shader material showing only the given texture.
        return new Material(Shader.Find("Standard")) { mainTexture = texture };
    }

    private static ColorSchemeList Schemes(float red)
    {
        // One scheme with one colour whose red channel tells the lists apart.
        var scheme = new ColorSchemeList.ColorScheme { Colors = new[] { new Color(red, 0f, 0f) } };
        return new ColorSchemeList { Schemes = new[] { scheme } };
    }

    /// <summary>
    /// Enter, in that environment: a house with the day texture, a window with another one (the
    /// brake light holds both), a lamp with a mesh per environment, a coloured car.
    /// </summary>
    private void EnterScene(GameEnvironment environment)
    {
        // The environment is chosen through the "DayTime" key.
        PlayerPrefs.SetInt("DayTime", (int)environment);
        // The evening texture is served under the resource path named in the replacement below.
        Engine.RegisterAsset("Textures/Evening", _evening);
        Load(() =>
        {
            EnvironmentManager manager = new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
            // Only _day has a replacement, and only for Evening.
            manager.TextureReplaceInfos = new[] { new EnvironmentTextureReplaceInfo { SourceTexture2D = _day,
                ReplaceTextures = new[] { new EnvironmentTexturePair { Environment = GameEnvironment.Evening, TextureResource = "Textures/Evening" } } } };
            // Day cars are red 0.25 and evening cars 0.75; the limo list's 0.5 is expected never
            // to reach this car.
            manager.DefaultCarSchemes = new[] { GameEnvironment.Day, GameEnvironment.Evening }.Select(e =>
                new EnvironmentColorListPair { Environment = e, Colors = Schemes(e == GameEnvironment.Day ? 0.25f : 0.75f) }).ToArray();
            manager.LimoCarSchemes = new[] { new EnvironmentColorListPair { Environment = environment, Colors = Schemes(0.5f) } };

            GameObject house = new GameObject("House");
            house.AddComponent<EnvironmentTextureSwitch>();
            (_house = house.AddComponent<MeshRenderer>()).sharedMaterial = Material(_day);
            GameObject window = new GameObject("Window");
            window.transform.parent = house.transform;
            (_window = window.AddComponent<MeshRenderer>()).sharedMaterial = Material(_other);
            _light = house.AddComponent<BackLight>();
            // _lit and _unlit keep the original materials so the tests can see whether they were
            // replaced or edited.
            _light.EnabledMaterial = _lit = Material(_day);
            _light.DisabledMaterial = _unlit = Material(_other);

            _lamp = new GameObject("Lamp").AddComponent<MeshFilter>();
            Set(_lamp.gameObject.AddComponent<EnvironmentModelSwitch>(), "_variants", new[] {
                new EnvironmentModelSwitch.ModelVariant { Environment = GameEnvironment.Day, Mesh = _dayMesh },
                new EnvironmentModelSwitch.ModelVariant { Environment = GameEnvironment.Evening, Mesh = _eveningMesh } });

            (_car = new GameObject("Car").AddComponent<MeshRenderer>()).sharedMaterial = Material(null);
            _car.gameObject.AddComponent<Colorization>().Renderers = new[] { _car };
            _car.gameObject.AddComponent<EnvironmentCarColorList>();
        });
        // One frame lets the switches start and apply the environment.
        Engine.Step();
    }

    [Fact]
    public void EnvironmentSwitchesFollowCurrentEnvironment()
    {
        EnterScene(GameEnvironment.Evening);

        Assert.Same(_evening, _house.sharedMaterial.mainTexture);
        Assert.Same(_evening, _light.EnabledMaterial.mainTexture);
        // The light's material now shows the evening texture while _lit still has _day, so a new
        // material took its place instead of the shared one being edited.
        Assert.Same(_day, _lit.mainTexture);
        Assert.Same(_eveningMesh, _lamp.mesh);
        Assert.Equal(new Color(0.75f, 0f, 0f), _car.sharedMaterial.GetColor("_Color"));
    }

    [Fact]
    public void TextureSwitchLeavesMaterialWithoutReplacement()
    {
        EnterScene(GameEnvironment.Day);

        // The day texture has only an evening replacement, the other none.
        Assert.Same(_day, _house.sharedMaterial.mainTexture);
        Assert.Same(_other, _window.sharedMaterial.mainTexture);
        // With no replacement for day the same material instances stay in place.
        Assert.Same(_lit, _light.EnabledMaterial);
        Assert.Same(_unlit, _light.DisabledMaterial);
        Assert.Same(_dayMesh, _lamp.mesh);
        Assert.Equal(new Color(0.25f, 0f, 0f), _car.sharedMaterial.GetColor("_Color"));
    }

    [Fact]
    public void ElectricityParticlesRunAlongPathInTimeForPath()
    {
        GameObject spark = Engine.Prefab("Spark");
        // Two seconds from one end of the path to the other.
        spark.AddComponent<ElectricityParticle>().TimeForPath = 2f;
        CurvedPath path = null;
        Load(() =>
        {
            GameObject wire = new GameObject("Wire");
            path = wire.AddComponent<CurvedPath>();
            path.Points = new[] { new Vector3(0f, 0f, 0f), new Vector3(5f, 4f, 0f), new Vector3(10f, 0f, 0f) }
                .Select(p => new GameObject("Point") { transform = { position = p } }.transform).ToArray();
            Set(wire.AddComponent<ElectricitySpawner>(), "ElectricParticle", spark.GetComponent<ElectricityParticle>());
            // SpawnRate 0.5 over a two-second path gives the four particles expected.
            wire.GetComponent<ElectricitySpawner>().SpawnRate = 0.5f;
        });

        // The path starts filled as if spawning had been running: a particle every quarter.
        Engine.Step();
        ElectricityParticle[] particles = path.GetComponentsInChildren<ElectricityParticle>();
        Assert.Equal(4, particles.Length);
        // The particle with the least progress along the path.
        ElectricityParticle first = particles.OrderBy(p => p.CurrentPercent).First();

        // Halfway in time is the curve's middle: a quarter of each end, half the bend point.
        Engine.Step(59);
        Assert.Equal(5f, first.transform.position.x, 3);
        Assert.Equal(2f, first.transform.position.y, 3);
        // Past two seconds it has reached the end and been destroyed.
        Engine.Step(61);
        Assert.True(first == null);

        // Spawning keeps four on the path.
        Engine.Step(75);
        Assert.Equal(4, path.GetComponentsInChildren<ElectricityParticle>().Length);
    }

    [Fact]
    public void PlanesComeAtRandomTimesAndSteamFollowsSpeed()
    {
        ParticleSystem steam = null;
        Load(() =>
        {
            PlaneSpawner spawner = new GameObject("Sky").AddComponent<PlaneSpawner>();
            spawner.SpawnPositions = new[] { new GameObject("Left") { transform = { position = new Vector3(-20f, 10f, 50f) } }.transform };
            spawner.PlanePrefab = Engine.Prefab("Plane");
            spawner.Min = 1f;
            // Planes come between one and two seconds apart.
            spawner.Max = 2f;

            Rigidbody car = new GameObject("Car").AddComponent<Rigidbody>();
            car.velocity = new Vector3(0f, 0f, 8.5f);
            GameObject pipe = new GameObject("Steam");
            pipe.transform.parent = car.transform;
            steam = pipe.AddComponent<ParticleSystem>();
            pipe.AddComponent<SteamController>();
        });

        // 58 frames are under a second, too early for any plane.
        Engine.Step(58);
        Assert.Null(GameObject.Find("Plane(Clone)"));
        // The expected emission rate for the car's speed of 8.5.
        Assert.Equal(16f, steam.emission.rateOverTime.constant, 3);
        // 122 frames in all pass two seconds, so one plane has come, at the only spawn position.
        Engine.Step(64);
        Assert.Equal(new Vector3(-20f, 10f, 50f), GameObject.Find("Plane(Clone)").transform.position);
    }
}
