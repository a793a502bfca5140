// Stand-in for the TypeReferences plug-in: a serializable reference to a class type and its inspector filter attribute.
using System;
using UnityEngine;

namespace TypeReferences
{
    public sealed class ClassTypeReference
    {
        public ClassTypeReference()
        {
        }

        public ClassTypeReference(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }

        public static implicit operator Type(ClassTypeReference reference)
        {
            return reference.Type;
        }

        public static implicit operator ClassTypeReference(Type type)
        {
            return new ClassTypeReference(type);
        }
    }

    /// <summary>
    /// Limits the inspector's choice of types to those deriving from the given one.
    /// </summary>
    public sealed class ClassExtendsAttribute : PropertyAttribute
    {
        public ClassExtendsAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; private set; }
    }
}
