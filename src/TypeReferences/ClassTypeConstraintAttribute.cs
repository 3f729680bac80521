using System;
using UnityEngine;

namespace TypeReferences
{
    /// <summary>
    /// Base of the attributes that limit which classes a ClassTypeReference may hold.
    /// </summary>
    public abstract class ClassTypeConstraintAttribute : PropertyAttribute
    {
        // Only concrete classes can be chosen.
        public virtual bool IsConstraintSatisfied(Type type)
        {
            return type != null && type.IsClass && !type.IsAbstract;
        }
    }
}
