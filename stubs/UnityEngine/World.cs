// Stand-in for Unity's player loop (Unity is not available here): object registry, messages found
// by name, lifecycle, coroutines, Invoke, deferred Destroy, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building;
        internal static int frame;
        internal static bool inEndOfFrame;
        static readonly List<MonoBehaviour> builtBehaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float nextTime;
            public float rate;
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            builtBehaviours.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            building = false;
            frame = 0;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (building)
                {
                    builtBehaviours.Add(mb);
                }
                else if (!go.isTemplate && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            return c;
        }

        internal static void SetTemplate(GameObject go, bool template)
        {
            go.isTemplate = template;
            foreach (Transform child in go.transform.children)
            {
                SetTemplate(child.gameObject, template);
            }
        }

        // Awake once, then OnEnable; Start waits for the next frame.
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.onEnableSent && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.onEnableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void BeginBuild()
        {
            building = true;
        }

        internal static void EndBuild()
        {
            building = false;
            List<MonoBehaviour> built = new List<MonoBehaviour>(builtBehaviours);
            builtBehaviours.Clear();
            foreach (MonoBehaviour mb in built)
            {
                if (!mb.destroyed && !mb.owner.isTemplate && mb.owner.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeFlag == value)
            {
                return;
            }
            bool was = go.activeInHierarchy;
            go.activeFlag = value;
            bool now = go.activeInHierarchy;
            if (was == now || go.isTemplate || building)
            {
                return;
            }
            List<MonoBehaviour> subtree = new List<MonoBehaviour>();
            CollectActive(go, subtree);
            foreach (MonoBehaviour mb in subtree)
            {
                if (now)
                {
                    Wake(mb);
                }
                else
                {
                    StopCoroutines(mb, null);
                    if (mb.onEnableSent)
                    {
                        mb.onEnableSent = false;
                        Send(mb, "OnDisable");
                    }
                }
            }
        }

        static void CollectActive(GameObject go, List<MonoBehaviour> found)
        {
            if (!go.activeFlag)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                {
                    found.Add(mb);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                CollectActive(child.gameObject, found);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value)
            {
                return;
            }
            b.enabledFlag = value;
            if (b is MonoBehaviour mb && mb.awoken && !building && mb.owner.activeInHierarchy)
            {
                if (value)
                {
                    Wake(mb);
                }
                else if (mb.onEnableSent)
                {
                    mb.onEnableSent = false;
                    Send(mb, "OnDisable");
                }
            }
        }

        internal static IEnumerable<Object> Find(Type type)
        {
            foreach (GameObject go in new List<GameObject>(objects))
            {
                if (go.destroyed || go.isTemplate || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // Messages are found by name through the type hierarchy, at any access level; the most
        // derived declaration wins, as in Unity.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(mb, args.Length == 0 ? null : args);
                // Only Start and OnMouseUpAsButton are run as coroutines when they return an
                // IEnumerator; Unity also runs collision and trigger messages written as
                // coroutines, whose iterators here are created and then dropped without running.
                if (result is IEnumerator routine && (name == "Start" || name == "OnMouseUpAsButton"))
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            StandIn.Engine.Exceptions.Add(e);
            // Unity logs an uncaught exception as LogType.Exception; here it is kept in
            // StandIn.Engine.Exceptions and goes out through Debug.LogError as the exception's
            // full text.
            Debug.LogError(e.ToString());
        }

        // Sends a message to every live, enabled behaviour in creation order.
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.enabledFlag && (name != "Update" && name != "FixedUpdate" && name != "LateUpdate" || mb.started))
                {
                    Send(mb, name, args);
                }
            }
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && !mb.owner.isTemplate && mb.owner.activeInHierarchy;
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Live(mb) && mb.enabledFlag)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waiting = current;
                c.frame = frame;
                c.atEndOfFrame = inEndOfFrame;
                c.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds
                    : current is WaitForSecondsRealtime r ? Time.unscaledTime + r.waitTime : 0f;
                return;
            }
        }

        internal static void ResumeCoroutines(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed)
                {
                    continue;
                }
                object w = c.waiting;
                bool ready;
                if (w is WaitForEndOfFrame)
                {
                    ready = endOfFrame && (c.frame < frame || !c.atEndOfFrame);
                }
                else if (endOfFrame)
                {
                    ready = false;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.time >= c.resumeAt - 1e-5f;
                }
                else if (w is WaitForSecondsRealtime)
                {
                    ready = Time.unscaledTime >= c.resumeAt - 1e-5f;
                }
                else if (w is AsyncOperation op)
                {
                    ready = op.isDone;
                }
                else if (w is Coroutine other)
                {
                    ready = other.done;
                }
                else
                {
                    ready = c.frame < frame;
                }
                if (ready)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            inEndOfFrame = false;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner && (routine == null || c.root == routine))
                {
                    c.done = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, nextTime = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                // A repeat rate of 0 fires once.
                while (invokes.Contains(i) && !i.owner.destroyed && i.owner.owner.activeInHierarchy && Time.time >= i.nextTime - 1e-5f)
                {
                    if (i.rate <= 0f)
                    {
                        invokes.Remove(i);
                    }
                    else
                    {
                        i.nextTime += i.rate;
                    }
                    MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                        invokes.Remove(i);
                        break;
                    }
                    Send(i.owner, i.method);
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (!(obj is GameObject) && !(obj is Component))
            {
                // Objects that are neither GameObject nor Component, such as a ScriptableObject,
                // are marked destroyed at once with no OnDisable or OnDestroy message, even when
                // not immediate; Unity sends a ScriptableObject those messages and defers Destroy
                // to the end of the frame.
                obj.destroyed = true;
                return;
            }
            if (immediate)
            {
                DestroyNow(obj);
            }
            else if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else
            {
                DestroyComponent((Component)obj);
                ((Component)obj).owner.components.Remove((Component)obj);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && !mb.destroyed)
            {
                StopCoroutines(mb, null);
                CancelInvoke(mb, null);
                if (mb.onEnableSent)
                {
                    mb.onEnableSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Cloner.CopyFields(so, copy, null);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<MonoBehaviour> created = new List<MonoBehaviour>();
            bool wasBuilding = building;
            building = true;
            GameObject clone = CloneObject(source, map);
            building = wasBuilding;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    Cloner.CopyFields(src, pair.Value, map);
                }
                if (pair.Value is MonoBehaviour mb)
                {
                    created.Add(mb);
                    builtBehaviours.Remove(mb);
                    if (building)
                    {
                        builtBehaviours.Add(mb);
                    }
                }
            }
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            else
            {
                clone.transform.localPosition = source.transform.position;
                clone.transform.localRotation = source.transform.rotation;
            }
            if (!building)
            {
                foreach (MonoBehaviour mb in created)
                {
                    if (!mb.destroyed && mb.owner.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeFlag = source.activeFlag;
            map[source] = go;
            Transform st = source.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component copy = World.AddComponent(go, c.GetType());
                    if (c is Behaviour b)
                    {
                        ((Behaviour)copy).enabledFlag = b.enabledFlag;
                    }
                    map[c] = copy;
                }
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CloneObject(child.gameObject, map);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return go;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int frame;
        internal bool atEndOfFrame;
        internal float resumeAt;
        internal bool done;
    }
}
