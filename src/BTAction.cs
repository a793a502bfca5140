/*
 * Base class for behaviour-tree leaf actions. Awake caches the sibling Blackboard and Transform
 * and every BehaviourTree on the same object, and each subclass implements Process to return an
 * ActionResult each time it runs.
 */
using UnityEngine;

[RequireComponent(typeof(Blackboard))]
public abstract class BTAction : MonoBehaviour, IBehaviourAction
{
    /// <summary>
    /// Shadows the inherited transform property with the value cached in Awake.
    /// </summary>
    public UnityEngine.Transform transform { get { return _transform; } }
    public Blackboard blackboard { get { return _blackboard; } }
    public BehaviourTree tree { get { return _tree; } }
    public BehaviourTree[] trees { get { return _trees; } }

    public abstract ActionResult Process();

    protected virtual void Awake()
    {
        _blackboard = GetComponent<Blackboard>();
        _transform = GetComponent<Transform>();
        _trees = GetComponents<BehaviourTree>();
        // At least one BehaviourTree component must be on the same object; tree is the first one
        // found.
        _tree = _trees[0];
    }

    private Transform _transform = null;
    private Blackboard _blackboard = null;
    private BehaviourTree _tree = null;
    private BehaviourTree[] _trees = null;
}
