using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sensor: tells whether a collider with one of Tags is inside this trigger.
/// </summary>
public class Trigger : MonoBehaviour
{
    public List<string> Tags;

    private readonly List<Collider> _inside = new List<Collider>();

    /// <summary>
    /// A pooled or destroyed object leaves without an exit message, so inactive ones no longer
    /// count.
    /// </summary>
    public bool IsObjectInside()
    {
        _inside.RemoveAll(collider => collider == null || !collider.gameObject.activeInHierarchy);
        return _inside.Count > 0;
    }

    private void OnDisable()
    {
        _inside.Clear();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (Tags.Contains(other.tag))
        {
            _inside.Add(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        _inside.Remove(other);
    }
}
