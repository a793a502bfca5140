/*
 * Tests pooled traffic spawning. In the first test, a fixed pool holding one car is handed out by
 * a spawner at random intervals. The car drives forward under a behavior tree and returns to the
 * pool once it has gone far enough. The second test checks retaining from an exhausted fixed pool
 * and freeing an object the pool never created. Both tests build pools through the Pool helper.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Pooled spawning of traffic (J3).
/// </summary>
public class SpawningTests : TestHost
{
    private static ObjectPool Pool(GameObject prefab, int count, bool fixedSize)
    {
        GameObject go = new GameObject("Cars");
        // The object stays inactive while the pool is configured, so Unity defers the component's
        // startup until Prefab, InitCount and FixedSize are set.
        go.SetActive(false);
        ObjectPool pool = go.AddComponent<ObjectPool>();
        pool.Prefab = prefab;
        pool.InitCount = count;
        pool.FixedSize = fixedSize;
        go.SetActive(true);
        return pool;
    }

    [Fact]
    public void SpawnerTakesCarsAtRandomTimesAndTheyGoBackThroughDestroyByPool()
    {
        GameObject prefab = Engine.Prefab("Car");
        prefab.AddComponent<Blackboard>().SetValue("Direction", new Vector3(0, 0, 1));
        prefab.GetComponent<Blackboard>().SetValue("Speed", 10f);
        prefab.AddComponent<Move>();
        prefab.AddComponent<IfLengthOver>().Length = 3;
        prefab.AddComponent<DestroyByPool>().Pool = "Cars";
        prefab.AddComponent<SpawnParametersHolder>();
        prefab.AddComponent<XmlBehaviorTree>().XmlTree = TreeXml("SpawningTests_Car", "xsi:type=\"SequenceNode\"><Children>"
            + "<Node xsi:type=\"LeafNode\" Action=\"Move\" /><Node xsi:type=\"LeafNode\" Action=\"IfLengthOver\" />"
            + "<Node xsi:type=\"LeafNode\" Action=\"DestroyByPool\" /></Children>");
        // With InitCount 1 and FixedSize true, the pool holds exactly one car, found by including
        // inactive children.
        GameObject car = Pool(prefab, 1, true).GetComponentsInChildren<SpawnParametersHolder>(true)[0].gameObject;
        GameObject spawner = new GameObject("Spawner");
        // The spawner is also configured while inactive, for the same reason.
        spawner.SetActive(false);
        spawner.transform.position = new Vector3(10, 0, 0);
        RandomTimerSpawn timer = spawner.AddComponent<RandomTimerSpawn>();
        timer.Prefab = "Cars";
        timer.Min = 0.5f;
        timer.Max = 1f;
        spawner.AddComponent<PoolSpawner>().DontReactOnChangeLanePriority = true;
        spawner.SetActive(true);

        var spawns = new List<float>();
        float lastZ = 0;
        for (int frame = 0; frame < 360; frame++)
        {
            // Comparing activeSelf before and after each step detects a spawn (off to on) or a
            // return (on to off).
            bool wasActive = car.activeSelf;
            lastZ = car.transform.position.z;
            Engine.Step();
            if (!wasActive && car.activeSelf)
            {
                spawns.Add(Time.time);
                // Placed at the spawner: Init took this point as the start of its run.
                Assert.Equal(10f, car.transform.position.x);
                Assert.True(car.transform.position.z < 1);
                Assert.IsType<DontReactOnChangeLanePrioritySpawnParameter>(car.GetComponent<SpawnParametersHolder>().Parameters.Parameters[0]);
            }
            else if (wasActive && !car.activeSelf)
            {
                // The car is returned only after IfLengthOver with Length 3 passes, so its
                // position one step earlier must already be close to 3.
                Assert.True(lastZ >= 2.5f);
            }
        }

        // The single car of the fixed pool came back each time to be taken again.
        Assert.True(spawns.Count >= 5);
        var gaps = new HashSet<float>();
        for (int i = 1; i < spawns.Count; i++)
        {
            float gap = spawns[i] - spawns[i - 1];
            // Each gap must lie between the timer's Min and Max, widened by 0.02 to allow for
            // frame granularity.
            Assert.InRange(gap, 0.5f - 0.02f, 1f + 0.02f);
            gaps.Add(gap);
        }
        // More than one distinct gap shows the delay varies rather than being fixed.
        Assert.True(gaps.Count > 1);
    }

    [Fact]
    public void FullFixedPoolGivesNoneAndFreeTakesAForeignObject()
    {
        ObjectPool pool = Pool(Engine.Prefab("Car"), 1, true);
        GameObject spawner = new GameObject("Spawner");
        PoolSpawner handler = spawner.AddComponent<PoolSpawner>();

        Assert.NotNull(pool.Retain(Vector3.zero, Quaternion.identity));
        // The one car is already out, so a full fixed pool returns null, and OnSpawn must cope
        // with that.
        Assert.Null(pool.Retain(Vector3.zero, Quaternion.identity));
        handler.OnSpawn("Cars");

        GameObject foreign = new GameObject("Foreign");
        // Free accepts a foreign object, deactivates it and makes it the next one Retain hands
        // out, reactivated at the requested position.
        pool.Free(foreign);
        Assert.False(foreign.activeSelf);
        Assert.Same(foreign, pool.Retain(Vector3.one, Quaternion.identity));
        Assert.True(foreign.activeSelf);
        Assert.Equal(Vector3.one, foreign.transform.position);
    }
}
