/*
 * Parses "x,y,z" into a Vector3; "1,2,3" becomes (1, 2, 3).
 */
using System;
using UnityEngine;

public class SetVector3Node : BlackboardValueNode
{
    public SetVector3Node() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        string[] parts = value.Split(',');
        // Fewer than three parts throws IndexOutOfRangeException, and float.Parse follows the
        // current culture.
        return new Vector3(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]));
    }
}
