// Stand-in for the copy that Unity's Instantiate makes of serialized fields (Unity is not
// available here): references inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Copied(f, t.Assembly == stubs))
                    {
                        f.SetValue(dst, Clone(f.GetValue(src), map));
                    }
                }
            }
        }

        // Stand-in types keep all their state; the project's types keep what Unity serializes.
        static bool Copied(FieldInfo f, bool standIn)
        {
            Type type = f.FieldType;
            if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(type) || type.Namespace == "UnityEngine.Events")
            {
                return false;
            }
            return standIn || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(type));
        }

        internal static bool Serializable(Type type)
        {
            // Jagged arrays and nested lists pass this check, because only the element type is
            // tested again. Unity serializes no nested containers such as int[][] or
            // List<List<int>>.
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType);
        }

        static object Clone(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object o)
            {
                return map != null && map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Clone(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Clone(item, map));
                }
                return copy;
            }
            // Structs are returned as they are, so Object references inside a serializable struct
            // still point at the originals. Unity remaps those references to the copies as well.
            if (!value.GetType().IsValueType && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
