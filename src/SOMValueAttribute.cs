/*
 * Field attribute naming the module type to use; the parameterless form looks it up by name.
 */
using UnityEngine;
using System;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SOMValueAttribute : PropertyAttribute
{
    public readonly Type module;

    public SOMValueAttribute(Type module)
    {
        this.module = module;
    }

    public SOMValueAttribute() 
    {
        module = Type.GetType("StringOMatic");
    }

}
