/*
 * Holds a class type as its assembly-qualified name in the private classRef string, the form Unity
 * serializes. Each read of Type resolves that name again with Type.GetType. Setting Type to null
 * stores an empty string. The two implicit conversions let a reference and a Type stand in for
 * each other.
 */
using System;
using UnityEngine;

namespace TypeReferences
{
    /// <summary>
    /// A class type kept by its assembly-qualified name, so it can be serialized.
    /// </summary>
    [Serializable]
    public sealed class ClassTypeReference
    {
        [SerializeField]
        private string classRef = string.Empty;

        public ClassTypeReference()
        {
        }

        public ClassTypeReference(string assemblyQualifiedClassName)
        {
            classRef = assemblyQualifiedClassName;
        }

        public ClassTypeReference(Type type)
        {
            Type = type;
        }

        // Null when the name is empty or no longer resolves.
        public Type Type
        {
            get
            {
                return string.IsNullOrEmpty(classRef) ? null : System.Type.GetType(classRef);
            }
            set
            {
                classRef = value == null ? string.Empty : value.AssemblyQualifiedName;
            }
        }

        public static implicit operator Type(ClassTypeReference typeReference)
        {
            // A null reference throws NullReferenceException here, because Type is read on it.
            return typeReference.Type;
        }

        public static implicit operator ClassTypeReference(Type type)
        {
            return new ClassTypeReference(type);
        }

        public override string ToString()
        {
            return Type != null ? Type.FullName : "(None)";
        }
    }
}
