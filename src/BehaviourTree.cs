/*
 * Runs a tree of Node objects on a MonoBehaviour, stepping it from whichever Unity update loop the
 * flags choose. Awake saves the ExecuteOnStart flag, caches the Blackboard, collects every
 * IBehaviourAction component on the object, and has the subclass build the Root through
 * CreateTree. Each Execute call processes the current node. Composite nodes set CurrentNode to
 * themselves while a child is still Running, so the next call resumes there. Setting it to null
 * makes the next call start again from Root. StopExecution clears the run flag, and Restart or
 * Init restores it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Blackboard))]
public abstract class BehaviourTree : MonoBehaviour, PoolObjectInitializer
{
    #region Public properties
    /// <summary>
    /// Besides starting the tree, this flag gates every update loop: StopExecution clears it, and
    /// Restart and Init restore the value saved in Awake.
    /// </summary>
    public bool ExecuteOnStart = true;

    public bool UseFixedUpdate = false;

    public bool UseLateUpdate = false;

    /// <summary>
    /// Zero or less runs the tree on every tick of the chosen loop.
    /// </summary>
    public float ExecutionInterval = 0f;

    public Node Root
    {
        get { return _root; }
        set { _root = value; }
    }


    /// <summary>
    /// Write-only. Composites point this at themselves while a child is Running; null makes Execute
    /// fall back to Root.
    /// </summary>
    public Node CurrentNode
    {
        set { _currentNode = value; }
    }

    /// <summary>
    /// Returns the registered action names in the dictionary's enumeration order.
    /// </summary>
    public string[] Actions
    {
        get
        {
            string[] actions = new string[_actions.Count];
            int counter = 0;
            foreach (KeyValuePair<string, IBehaviourAction> entry in _actions)
            {
                actions[counter] = entry.Key;
                counter++;
            }
            return actions;
        }
    }
    #endregion

    #region Private fields
    /// <summary>
    /// Keyed by each action component's type name, so lookups need the exact class name.
    /// </summary>
    private Dictionary<string, IBehaviourAction> _actions = new Dictionary<string, IBehaviourAction>();

    private bool _execute;
    private Node _root;
    private Node _currentNode;

    private Blackboard _blackboard;
    private float _timer = 0;
    #endregion

    #region Abstracts
    public abstract Node CreateTree();
    #endregion

    /// <summary>
    /// Re-enables execution with the ExecuteOnStart value captured in Awake; Deinit does nothing.
    /// </summary>
    public void Init()
    {
        ExecuteOnStart = _execute;
    }

    public void Deinit()
    {

    }

    #region MonoBehaviours
    /// <summary>
    /// Saves the inspector value of ExecuteOnStart before anything can change it, then gathers the
    /// blackboard and actions before the subclass builds Root.
    /// </summary>
    private void Awake()
    {
        _execute = ExecuteOnStart;
        _blackboard = GetComponent<Blackboard>();
        InitActions();
        _root = CreateTree();      
    }

    public void InitActions()
    {
        _actions.Clear();
  
        IBehaviourAction[] actions = GetComponents<IBehaviourAction>();
        foreach (IBehaviourAction action in actions)
        {        
            // Two components of the same type produce the same key, and Dictionary.Add throws on
            // the second.
            _actions.Add(action.GetType().Name, action);
        }
    }

    /// <summary>
    /// Runs one Execute here, then the chosen update loop takes over from the next frame.
    /// </summary>
    private void Start()
    {
        if (ExecuteOnStart)
        {
            Execute();
        }     
    }

    private void Update()
    {
        // Runs only when neither other loop is selected. If both UseFixedUpdate and UseLateUpdate
        // are set, LateUpdate and FixedUpdate both execute.
        if (ExecuteOnStart && (!UseFixedUpdate && !UseLateUpdate))
        {
            ExecuteFromDeltaTime(Time.deltaTime);
        }
    }

    private void LateUpdate()
    {
        if (ExecuteOnStart && UseLateUpdate)
        {
            ExecuteFromDeltaTime(Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        if (ExecuteOnStart && UseFixedUpdate)
        {
            ExecuteFromDeltaTime(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// With interval 0.5 and frames of 0.3, the timer goes 0.3, then 0.6, which executes and keeps
    /// 0.1. At most one Execute runs per call, however far the timer has run over.
    /// </summary>
    private void ExecuteFromDeltaTime(float deltaTime)
    {
        if (ExecutionInterval > 0)
        {
            _timer += deltaTime;
            if (_timer >= ExecutionInterval)
            {
                _timer -= ExecutionInterval;
                Execute();
            }

        }
        else
        {
            Execute();
        }
    }

    #endregion

    /// <summary>
    /// Root must be set, since _root.Restart() is called without a null check.
    /// </summary>
    public void Restart()
    {
        ExecuteOnStart = _execute;
        _currentNode = _root;
        _root.Restart();
    }

    /// <summary>
    /// Returns Fail when no tree was built; otherwise returns the current node's result.
    /// </summary>
    public ActionResult Execute()
    {
        if (_root == null) { return ActionResult.Fail; }
        if (_currentNode == null) { _currentNode = _root; }

        return _currentNode.ProcessNode();
    }

    public void StopExecution()
    {
        ExecuteOnStart = false;
    }

    /// <summary>
    /// Returns null when no action component has that type name.
    /// </summary>
    internal IBehaviourAction GetAction(string name)
    {
        if(_actions.ContainsKey(name))
        {
            return _actions[name];
        }
        return null;
    }

    internal Blackboard GetBlackboard()
    {
        return _blackboard;
    }

    /// <summary>
    /// Searches this GameObject's XmlBehaviorTree components for one whose TextAsset name matches
    /// treeName, and returns null if none does.
    /// </summary>
    public BehaviourTree FindXmlTree(string treeName)
    {
        XmlBehaviorTree[] xmlTrees = GetComponents<XmlBehaviorTree>();
        foreach (XmlBehaviorTree xmlTree in xmlTrees)
        {
            if(xmlTree.XmlTree.name == treeName)
            {
                return xmlTree;
            }            
        }

        return null;
    }
}

/// <summary>
/// Tags a method with an event name and a permanent flag; several can be stacked on one method.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class EventAttribute : Attribute
{
    private string _name;

    private bool _permanent;

    public EventAttribute(string name, bool permanent = false)
    {
        _name = name;
        _permanent = permanent;
    }

    public string Name
    {
        get { return _name; }
    }

    public bool IsPermanent
    {
        get { return _permanent; }
    }
}
