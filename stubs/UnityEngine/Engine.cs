// Not Unity API: the driver that the host and the tests use to run the UnityEngine stand-in
// (scenes, frames, input, focus, and a reset of the whole world between tests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Queue<Action> inputs = new Queue<Action>();
        static readonly List<(string name, SceneOperation op)> sceneRequests = new List<(string, SceneOperation)>();
        static Collider2D pressedCollider;

        // Every stand-in with static state subscribes here (from its static constructor) and clears it.
        public static event Action Resetting;

        // Exceptions thrown by the scripts' messages and coroutines, logged as Unity would.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Assemblies whose static fields start afresh at each reset, as a domain reload does.
        public static readonly List<Assembly> GameAssemblies = new List<Assembly>();

        public static bool HasQuit { get; private set; }

        public static void RaiseResetting()
        {
            Resetting?.Invoke();
        }

        public static void Reset(string dataPath = null)
        {
            World.Clear();
            scenes.Clear();
            inputs.Clear();
            sceneRequests.Clear();
            Exceptions.Clear();
            pressedCollider = null;
            HasQuit = false;
            Application.quitRequested = false;
            Application.ResetLog();
            if (dataPath != null)
            {
                Application.persistentDataPath = dataPath;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            Time.time = Time.unscaledTime = Time.fixedTime = Time.frameDelta = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.scale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.mousePosition = Vector3.zero;
            ClearFrameInput();
            Screen.width = 1080;
            Screen.height = 1920;
            foreach (Assembly assembly in GameAssemblies)
            {
                ReloadStatics(assembly);
            }
            RaiseResetting();
        }

        // Static fields go back to their defaults, collections to fresh empty ones, as a domain
        // reload leaves them.
        static void ReloadStatics(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition)
                {
                    continue;
                }
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Field initializers are not run again. A static field declared as 5 becomes 0
                    // here, and a static readonly field keeps its value and contents. A domain
                    // reload runs the initializers afresh.
                    if (f.IsLiteral || f.IsInitOnly)
                    {
                        continue;
                    }
                    Type t = f.FieldType;
                    bool collection = typeof(System.Collections.ICollection).IsAssignableFrom(t) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null;
                    f.SetValue(null, t.IsValueType || collection ? Activator.CreateInstance(t) : null);
                }
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Loads a scene at once: every root not kept by DontDestroyOnLoad goes, then the builder
        // runs, and Awake/OnEnable follow when it is done.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered.");
            }
            foreach (GameObject go in World.objects.ToArray())
            {
                if (!go.destroyed && !go.isTemplate && go.transform.parent == null && !go.keep)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            }
            World.BeginBuild();
            try
            {
                build();
            }
            finally
            {
                World.EndBuild();
            }
        }

        internal static AsyncOperation RequestScene(string name)
        {
            SceneOperation op = new SceneOperation();
            sceneRequests.Add((name, op));
            return op;
        }

        // Marks a host-made object as a prefab template: outside the scene, no messages, not found.
        public static GameObject MakeTemplate(GameObject go)
        {
            World.SetTemplate(go, true);
            return go;
        }

        public static void MouseDown(float x, float y, int button = 0)
        {
            inputs.Enqueue(() =>
            {
                Input.mousePosition = new Vector3(x, y, 0f);
                Input.buttonsDown[button] = true;
                if (button == 0)
                {
                    pressedCollider = ColliderUnderPointer();
                }
            });
        }

        public static void MouseMove(float x, float y)
        {
            inputs.Enqueue(() => Input.mousePosition = new Vector3(x, y, 0f));
        }

        public static void MouseUp(float x, float y, int button = 0)
        {
            inputs.Enqueue(() =>
            {
                Input.mousePosition = new Vector3(x, y, 0f);
                Input.buttonsUp[button] = true;
                if (button == 0 && pressedCollider != null && pressedCollider == ColliderUnderPointer())
                {
                    foreach (MonoBehaviour mb in pressedCollider.GetComponents<MonoBehaviour>())
                    {
                        World.Send(mb, "OnMouseUpAsButton");
                    }
                }
            });
        }

        public static void Key(KeyCode key)
        {
            inputs.Enqueue(() => Input.keysDown.Add(key));
        }

        static Collider2D ColliderUnderPointer()
        {
            Camera camera = Camera.main;
            return camera == null ? null : Physics2D.OverlapPoint(camera.ScreenToWorldPoint(Input.mousePosition));
        }

        static void ClearFrameInput()
        {
            Array.Clear(Input.buttonsDown, 0, 3);
            Array.Clear(Input.buttonsUp, 0, 3);
            Input.keysDown.Clear();
        }

        public static void Focus(bool focus)
        {
            World.Broadcast("OnApplicationFocus", focus);
        }

        public static void Pause(bool pause)
        {
            World.Broadcast("OnApplicationPause", pause);
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !HasQuit; i++)
            {
                Frame();
            }
        }

        // Runs until the queued input has been taken, one event a frame.
        public static void RunInput()
        {
            while (inputs.Count > 0 && !HasQuit)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (HasQuit)
            {
                return;
            }
            if (inputs.Count > 0)
            {
                inputs.Dequeue()();
            }
            ActivateScenes();
            World.frame++;
            Time.frameCount = World.frame;
            // Each frame advances exactly FrameTime, however long it took to run. Unity measures
            // the delta from the real clock.
            Time.unscaledDeltaTime = FrameTime;
            Time.frameDelta = FrameTime * Time.scale;
            Time.unscaledTime += FrameTime;
            Time.time += Time.frameDelta;
            World.RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                World.Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            World.RunStarts();
            World.Broadcast("Update");
            World.RunInvokes();
            World.ResumeCoroutines(false);
            World.Broadcast("LateUpdate");
            GUILayout.BeginPass();
            World.Broadcast("OnGUI");
            World.ResumeCoroutines(true);
            World.ProcessDestroys();
            ClearFrameInput();
            if (Application.quitRequested)
            {
                // This frame sends only OnApplicationQuit and then stops. When Unity quits, it
                // goes on to disable and destroy the objects, sending OnDisable and OnDestroy.
                World.Broadcast("OnApplicationQuit");
                HasQuit = true;
            }
        }

        static void ActivateScenes()
        {
            foreach ((string name, SceneOperation op) in sceneRequests.ToArray())
            {
                op.progress = 0.9f;
                if (op.allowSceneActivation)
                {
                    sceneRequests.Remove((name, op));
                    LoadScene(name);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        class SceneOperation : AsyncOperation
        {
        }
    }
}
