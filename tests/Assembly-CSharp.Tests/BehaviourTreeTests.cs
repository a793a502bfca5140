/*
 * Exercises the behaviour tree runtime through test-only actions whose results are scripted per
 * tick, so each test can trace which node ran and what the tree returned. Build puts the action
 * components and one XmlBehaviorTree per asset on an inactive object and then activates it; Script
 * queues results, and Ticks calls Execute on the object's first tree. Most tests tick by hand with
 * ExecuteOnStart off, while the coin, delay, interval and stop tests let Engine.Step run frames.
 * Tree XML is written as the tail of a root node and handed to TreeXml with a name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using R = ActionResult;

/// <summary>
/// Behaviour trees from XML (J1), blackboard values through Instantiate (J2) and small tree
/// actions (J20).
/// </summary>
public class BehaviourTreeTests : TestHost
{
    /// <summary>Returns its queued results (then Success) and counts its calls.</summary>
    public abstract class Scripted : BTAction
    {
        /// <summary>
        /// Results handed out one per Process call, oldest first; Script fills the queue before
        /// ticking.
        /// </summary>
        public Queue<R> Results = new Queue<R>();
        /// <summary>
        /// Counts every Process call, including calls that fall back to Success once the queue is
        /// empty, so a test can tell which children a composite actually ticked.
        /// </summary>
        public int Calls;

        public override R Process()
        {
            Calls++;
            return Results.Count > 0 ? Results.Dequeue() : R.Success;
        }
    }

    /// <summary>
    /// Two distinct subclasses, so GetComponent&lt;StepA&gt; and GetComponent&lt;StepB&gt; find
    /// separate instances; the LeafNode Action attributes in the XML name these classes.
    /// </summary>
    public class StepA : Scripted { }

    public class StepB : Scripted { }

    /// <summary>An object with the action types and one tree per asset, configured before Awake.</summary>
    private static GameObject Build(Type[] actions, bool run, params TextAsset[] trees)
    {
        GameObject go = new GameObject("Tree");
        go.SetActive(false);
        // Actions are added before any tree, and trees in asset order, so
        // GetComponent<BehaviourTree> returns the first asset's tree and
        // GetComponents<XmlBehaviorTree>() follows asset order.
        foreach (Type action in actions)
        {
            go.AddComponent(action);
        }
        foreach (TextAsset xml in trees)
        {
            XmlBehaviorTree tree = go.AddComponent<XmlBehaviorTree>();
            tree.XmlTree = xml;
            tree.ExecuteOnStart = run;
        }
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// The usual setup is StepA and StepB with run false, so the tree ticks only when a test calls
    /// Ticks.
    /// </summary>
    private static GameObject Build(TextAsset tree, bool run = false)
    {
        return Build(new[] { typeof(StepA), typeof(StepB) }, run, tree);
    }

    /// <summary>
    /// Queues results on the single T component; call it after Build and before ticking, since each
    /// tick consumes results from the front.
    /// </summary>
    private static void Script<T>(GameObject go, params R[] results) where T : Scripted
    {
        foreach (R result in results)
        {
            go.GetComponent<T>().Results.Enqueue(result);
        }
    }

    private static R[] Ticks(GameObject go, int count)
    {
        // An XmlBehaviorTree is found here as a BehaviourTree; with several trees on the object,
        // this is the first one added.
        BehaviourTree tree = go.GetComponent<BehaviourTree>();
        R[] results = new R[count];
        for (int i = 0; i < count; i++)
        {
            // Each Execute is one tick, and the results are kept in tick order so they can be
            // compared with an expected array.
            results[i] = tree.Execute();
        }
        return results;
    }

    private static string Pair(string type)
    {
        // Returns everything after the root's element name: its xsi:type and a Children list
        // holding StepA then StepB; the root's own closing tag is not part of the fragment.
        return "xsi:type=\"" + type + "\"><Children><Node xsi:type=\"LeafNode\" Action=\"StepA\" />"
            + "<Node xsi:type=\"LeafNode\" Action=\"StepB\" /></Children>";
    }

    [Fact]
    public void CoinTreeDestroysTheCoinWhenTheCarDrivesIn()
    {
        GameObject coin = new GameObject("Coin");
        coin.SetActive(false);
        coin.transform.position = new Vector3(0, 0, 3);
        coin.AddComponent<BoxCollider>().isTrigger = true;
        coin.AddComponent<IfTriggerWith>().Tags = new List<string> { "MainCar" };
        coin.AddComponent<Destroy>();
        coin.AddComponent<XmlBehaviorTree>().XmlTree = Tree("Coin");
        coin.SetActive(true);
        GameObject car = new GameObject("Car") { tag = "MainCar" };
        car.AddComponent<BoxCollider>();
        car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);

        // At the default 1/60 s frame the car, moving 6 units per second along z, covers 1 unit in
        // 10 frames and is still short of the coin 3 units ahead; by frame 40 it has covered 4
        // units and driven through the trigger.
        Engine.Step(10);
        Assert.False(coin == null);

        Engine.Step(30);
        // Comparing with null uses Unity's overloaded equality, which is true once the object has
        // been destroyed.
        Assert.True(coin == null);
    }

    [Fact]
    public void BlackboardKeepsSerializableValuesThroughInstantiate()
    {
        GameObject prefab = Engine.Prefab("Board");
        Blackboard source = prefab.AddComponent<Blackboard>();
        source.SetValue("Int", 7);
        source.SetValue("Float", 1.5f);
        source.SetValue("Bool", true);
        source.SetValue("String", "go");
        source.SetValue("Key", KeyCode.Space);
        source.SetValue("Vector", new Vector3(1, -2, 3.5f));
        // A reference to a scene object and a null string are the two values expected to be lost
        // in the copy.
        source.SetValue("Runtime", prefab);
        source.SetValue<string>("Null", null);

        Blackboard copy = UnityEngine.Object.Instantiate(prefab).GetComponent<Blackboard>();

        // Six entries survive: Int, Float, Bool, String, Key and Vector. Runtime and Null are not
        // among them, so GetValue on Runtime reads a missing key.
        Assert.Equal(6, copy.Entries.Count);
        Assert.Equal<object>(7, copy.GetValue("Int"));
        Assert.Equal<object>(1.5f, copy.GetValue("Float"));
        Assert.Equal<object>(true, copy.GetValue("Bool"));
        Assert.Equal<object>("go", copy.GetValue("String"));
        Assert.Equal<object>(KeyCode.Space, copy.GetValue("Key"));
        Assert.Equal<object>(new Vector3(1, -2, 3.5f), copy.GetValue("Vector"));
        Assert.Null(copy.GetValue("Runtime"));
        Assert.False(copy.Entries.ContainsKey("Null"));
        // A value of another type reads as default.
        Assert.Equal(0f, copy.GetValue<float>("Int"));
        Assert.Null(copy.GetValue<string>("Vector"));
    }

    [Fact]
    public void DelayHoldsTheTreeThenSetOrientationPlacesTheObject()
    {
        GameObject go = new GameObject("Sign");
        go.SetActive(false);
        go.transform.position = new Vector3(0, 0, 40);
        go.AddComponent<Delay>().DelayName = "Wait";
        go.AddComponent<SetOrientation>();
        go.AddComponent<XmlBehaviorTree>().XmlTree = TreeXml("BehaviourTreeTests_Delay", "xsi:type=\"SequenceNode\"><Children>"
            + "<Node xsi:type=\"SetBooleanNode\" Key=\"UseDelay\" Value=\"True\" />"
            + "<Node xsi:type=\"SetFloatNode\" Key=\"Wait\" Value=\"0.5\" />"
            + "<Node xsi:type=\"SetVector3Node\" Key=\"Position\" Value=\"2,1,0\" />"
            + "<Node xsi:type=\"SetVector3Node\" Key=\"Rotation\" Value=\"0,90,0\" />"
            + "<Node xsi:type=\"LeafNode\" Action=\"Delay\" />"
            + "<Node xsi:type=\"LeafNode\" Action=\"SetOrientation\" /></Children>");
        go.SetActive(true);

        // 24 frames at 1/60 s is 0.4 s, still inside the 0.5 s Wait the tree wrote, so the
        // sequence is held on Delay and SetOrientation has not run.
        Engine.Step(24);
        Assert.Equal(new Vector3(0, 0, 40), go.transform.position);

        // 33 frames is 0.55 s, past the wait; both checks stay clear of frame 30, where 0.5 s
        // falls.
        Engine.Step(9);
        // (2,1,40) matches the start (0,0,40) shifted by the Position value (2,1,0), and the yaw
        // matches the Rotation value of 90.
        Assert.Equal(new Vector3(2, 1, 40), go.transform.position);
        Assert.Equal(90f, go.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void SequenceAndSelectResumeAtRunningChildAndStartOverAfterwards()
    {
        GameObject sequence = Build(TreeXml("BehaviourTreeTests_Sequence", Pair("SequenceNode")));
        // Trace with StepA always succeeding: tick 1 runs A, then B is Running; tick 2 resumes at
        // B without A and B succeeds; ticks 3, 4 and 5 start over with A and return B's Fail,
        // Success and Running. A therefore runs on ticks 1, 3, 4 and 5, four times in all.
        Script<StepB>(sequence, R.Running, R.Success, R.Fail, R.Success, R.Running);
        Assert.Equal(new[] { R.Running, R.Success, R.Fail, R.Success, R.Running }, Ticks(sequence, 5));
        Assert.Equal(4, sequence.GetComponent<StepA>().Calls);
        // Restart drops the remembered running child, so although B was Running on tick 5 the next
        // tick begins with A again, for A's fifth call.
        sequence.GetComponent<BehaviourTree>().Restart();
        Ticks(sequence, 1);
        Assert.Equal(5, sequence.GetComponent<StepA>().Calls);

        GameObject select = Build(TreeXml("BehaviourTreeTests_Select", Pair("SelectNode")));
        // Trace: on tick 1 A fails and B is Running; tick 2 resumes at B, which succeeds; tick 3
        // starts over and A's Success ends it without B; on tick 4 A and B both fail. A runs on
        // ticks 1, 3 and 4, and B on ticks 1, 2 and 4, three calls each.
        Script<StepA>(select, R.Fail, R.Success, R.Fail);
        Script<StepB>(select, R.Running, R.Success, R.Fail);
        // The last tick: every child fails, and so does the select.
        Assert.Equal(new[] { R.Running, R.Success, R.Success, R.Fail }, Ticks(select, 4));
        Assert.Equal(3, select.GetComponent<StepA>().Calls);
        Assert.Equal(3, select.GetComponent<StepB>().Calls);
    }

    [Theory]
    [InlineData("2", new[] { R.Running, R.Success, R.Fail, R.Success }, new[] { R.Running, R.Running, R.Fail, R.Running })]
    [InlineData("0", new[] { R.Fail, R.Success, R.Fail }, new[] { R.Running, R.Running, R.Running })]
    public void RepeatCountsFinishedRunsAndZeroRepeatsForever(string count, R[] child, R[] expected)
    {
        GameObject go = Build(TreeXml("BehaviourTreeTests_Repeat" + count, "xsi:type=\"RepeatNode\" RepeatCount=\"" + count
            + "\"><Children><Node xsi:type=\"LeafNode\" Action=\"StepA\" /></Children>"));
        // With count 2: on tick 1 the child is Running; on tick 2 it succeeds, one finished run of
        // two, so the node reports Running; on tick 3 it fails, the second finished run, and the
        // node returns that Fail; tick 4 counts from one again and reports Running. With count 0,
        // finished runs never end the node.
        Script<StepA>(go, child);

        Assert.Equal(expected, Ticks(go, expected.Length));
        // The child is ticked exactly once per tick of the tree.
        Assert.Equal(expected.Length, go.GetComponent<StepA>().Calls);
    }

    [Theory]
    [InlineData("InverterNode", R.Success, R.Fail)]
    [InlineData("InverterNode", R.Fail, R.Success)]
    [InlineData("InverterNode", R.Running, R.Running)]
    [InlineData("SucceederNode", R.Fail, R.Success)]
    [InlineData("SucceederNode", R.Running, R.Running)]
    [InlineData("RepeatUntilFailNode", R.Success, R.Running)]
    [InlineData("RepeatUntilFailNode", R.Fail, R.Success)]
    public void DecoratorsMapTheChildResult(string node, R child, R expected)
    {
        // The asset name includes the node and the child result, so each case gets an asset name
        // of its own.
        GameObject go = Build(TreeXml("BehaviourTreeTests_" + node + child, "xsi:type=\"" + node
            + "\"><Children><Node xsi:type=\"LeafNode\" Action=\"StepA\" /></Children>"));
        Script<StepA>(go, child);

        Assert.Equal(expected, Ticks(go, 1)[0]);
    }

    [Fact]
    public void SubTreeRunsAndResumesWhileMissingPiecesFail()
    {
        // Both trees sit on one object; Main, added first, is the one Ticks drives, and it reaches
        // Sub only through the BehaviourTreeNode that names it.
        GameObject go = Build(new[] { typeof(StepA), typeof(StepB) }, false,
            TreeXml("BehaviourTreeTests_Main", "xsi:type=\"SequenceNode\"><Children>"
                + "<Node xsi:type=\"BehaviourTreeNode\" TreeName=\"BehaviourTreeTests_Sub\" />"
                + "<Node xsi:type=\"LeafNode\" Action=\"StepB\" /></Children>"),
            TreeXml("BehaviourTreeTests_Sub", "xsi:type=\"LeafNode\" Action=\"StepA\">"));
        Script<StepA>(go, R.Running);

        // On tick 1 Sub's StepA is Running, so the sequence stops before StepB; tick 2 resumes
        // inside Sub, where StepA succeeds from its empty queue, and then StepB runs once.
        Assert.Equal(new[] { R.Running, R.Success }, Ticks(go, 2));
        Assert.Equal(2, go.GetComponent<StepA>().Calls);
        Assert.Equal(1, go.GetComponent<StepB>().Calls);

        // A tree name that no tree carries, an action with no matching component, and a tree with
        // no XML each make the tick return Fail instead of throwing.
        Assert.Equal(R.Fail, Ticks(Build(TreeXml("BehaviourTreeTests_NoSub", "xsi:type=\"BehaviourTreeNode\" TreeName=\"Nowhere\">")), 1)[0]);
        Assert.Equal(R.Fail, Ticks(Build(TreeXml("BehaviourTreeTests_Unknown", "xsi:type=\"LeafNode\" Action=\"Unknown\">")), 1)[0]);
        Assert.Equal(R.Fail, Ticks(Build(Type.EmptyTypes, false, new TextAsset[] { null }), 1)[0]);
    }

    [Fact]
    public void SetNodesWriteTypedValues()
    {
        GameObject go = Build(TreeXml("BehaviourTreeTests_Set", "xsi:type=\"SequenceNode\"><Children>"
            + "<Node xsi:type=\"SetIntNode\" Key=\"Int\" Value=\"3\" />"
            + "<Node xsi:type=\"SetFloatNode\" Key=\"Float\" Value=\"1.5\" />"
            + "<Node xsi:type=\"SetBooleanNode\" Key=\"Bool\" Value=\"True\" />"
            + "<Node xsi:type=\"SetStringNode\" Key=\"String\" Value=\"text\" />"
            + "<Node xsi:type=\"SetKeyCodeNode\" Key=\"Key\" Value=\"LeftArrow\" />"
            + "<Node xsi:type=\"SetVector3Node\" Key=\"Vector\" Value=\"1,0,2.5\" /></Children>"));
        Blackboard board = go.GetComponent<Blackboard>();

        // The sequence reports Success only after every set node has run; the values then come
        // back with parsed types, such as "3" as an int and "1,0,2.5" as a Vector3.
        Assert.Equal(R.Success, Ticks(go, 1)[0]);
        Assert.Equal<object>(3, board.GetValue("Int"));
        Assert.Equal<object>(1.5f, board.GetValue("Float"));
        Assert.Equal<object>(true, board.GetValue("Bool"));
        Assert.Equal<object>("text", board.GetValue("String"));
        Assert.Equal<object>(KeyCode.LeftArrow, board.GetValue("Key"));
        Assert.Equal<object>(new Vector3(1, 0, 2.5f), board.GetValue("Vector"));
    }

    [Fact]
    public void TwoTreesFromOneAssetKeepTheirOwnState()
    {
        TextAsset xml = TreeXml("BehaviourTreeTests_Shared", Pair("SequenceNode"));
        GameObject first = Build(xml);
        GameObject second = Build(xml);
        Script<StepB>(first, R.Running);

        // first's B is Running, while second, built from the same asset, starts fresh and
        // succeeds; first then resumes at B without rerunning A. So running state is kept per
        // object and is not shared through the asset.
        Assert.Equal(R.Running, Ticks(first, 1)[0]);
        Assert.Equal(R.Success, Ticks(second, 1)[0]);
        Assert.Equal(R.Success, Ticks(first, 1)[0]);
        Assert.Equal(1, first.GetComponent<StepA>().Calls);
        Assert.Equal(2, first.GetComponent<StepB>().Calls);
        Assert.Equal(1, second.GetComponent<StepA>().Calls);
    }

    [Fact]
    public void OrganizeLaysNodesOutInColumnsByDepth()
    {
        XmlBehaviorTree tree = Build(TreeXml("BehaviourTreeTests_Organize", Pair("SequenceNode"))).GetComponent<XmlBehaviorTree>();
        tree.Organize();
        Node root = tree.Root;

        // The root sits at (20, 50); its children share the next column at x 170 and are stacked
        // 70 apart, at y 50 and 120. The second child's place is read through xmlRect, so the
        // layout is visible there as well as in rect.
        Assert.Equal(new[] { 20f, 50f, 170f, 50f, 170f, 120f }, new[] { root.rect.x, root.rect.y,
            root.Children[0].rect.x, root.Children[0].rect.y, root.Children[1].xmlRect.x, root.Children[1].xmlRect.y });
    }

    [Fact]
    public void ExecutionIntervalKeepsTheLeftoverTime()
    {
        GameObject go = Build(TreeXml("BehaviourTreeTests_Interval", "xsi:type=\"LeafNode\" Action=\"StepA\">"), true);
        go.GetComponent<XmlBehaviorTree>().ExecutionInterval = 0.5f;
        // Frames of 0.375 s against a 0.5 s interval, so whether the leftover time carries over
        // changes the tick count.
        Engine.FrameTime = 0.375f;
        try
        {
            Engine.Step(4);
        }
        finally
        {
            // Restored in finally so an exception from Step cannot leave other tests on the slow
            // frame.
            Engine.FrameTime = 1f / 60f;
        }

        // Start ticks once; then 1.5 s of Update ticks at 0.75, 1.125 and 1.5 s.
        Assert.Equal(4, go.GetComponent<StepA>().Calls);
    }

    [Fact]
    public void StopExecutionByNameOrAllAndInitRestores()
    {
        GameObject go = Build(new[] { typeof(StepA), typeof(StepB), typeof(StopExecution) }, true,
            TreeXml("BehaviourTreeTests_Stopper", "xsi:type=\"LeafNode\" Action=\"StopExecution\">"),
            TreeXml("BehaviourTreeTests_WorkA", "xsi:type=\"LeafNode\" Action=\"StepA\">"),
            TreeXml("BehaviourTreeTests_WorkB", "xsi:type=\"LeafNode\" Action=\"StepB\">"));
        Blackboard board = go.GetComponent<Blackboard>();
        StepA a = go.GetComponent<StepA>();
        StepB b = go.GetComponent<StepB>();

        // The stopper tree ticks first on the object and stops the others before they tick.
        board.SetValue("TreeToStop", "BehaviourTreeTests_WorkA");
        // While TreeToStop names WorkA, only WorkA is stopped and WorkB keeps ticking.
        Engine.Step(3);
        Assert.Equal(0, a.Calls);
        Assert.True(b.Calls > 0);

        // With TreeToStop removed the stopper stops every tree; the count is taken after one frame
        // and must not grow over the next three.
        board.RemoveValue("TreeToStop");
        Engine.Step(1);
        int stopped = b.Calls;
        Engine.Step(3);
        Assert.Equal(stopped, b.Calls);

        // Index 1 is WorkA, the second asset; after Init it ticks once per frame, 3 calls in 3
        // frames, so the stop is not applied to it again.
        go.GetComponents<XmlBehaviorTree>()[1].Init();
        Engine.Step(3);
        Assert.Equal(3, a.Calls);
    }
}
