// The host side of the Unity stand-in: the scene, the player loop, and what a host does from the
// outside (run a frame, press and release Fire, mark a prefab, register a scene by name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string sceneToLoad;
        internal static int frameCount;
        internal static double time;
        internal static bool firePressed;

        /// <summary>
        /// Starts a new game: no objects, scenes, time or input left from before.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            scenes.Clear();
            DefaultInputActions.enabled.Clear();
            sceneToLoad = null;
            frameCount = 0;
            time = 0;
            firePressed = false;
        }

        /// <summary>
        /// One frame of the player loop: Start for scripts made before this frame, Update, the
        /// coroutines that are due, then the frame's destroys and scene load.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            frameCount++;
            time += seconds;
            List<MonoBehaviour> scripts = Scripts().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.bornFrame < frameCount && !script.gameObject.destroyed)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && !script.gameObject.destroyed)
                {
                    Call(script, "Update");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                foreach (Coroutine coroutine in script.coroutines.ToArray())
                {
                    if (script.coroutines.Contains(coroutine) && coroutine.resumeFrame <= frameCount
                        && coroutine.resumeTime <= time)
                    {
                        Run(() => script.Step(coroutine));
                    }
                }
            }
            firePressed = false;
            foreach (GameObject gone in doomed.ToArray())
            {
                Remove(gone);
            }
            doomed.Clear();
            if (sceneToLoad != null)
            {
                Action build = scenes[sceneToLoad];
                sceneToLoad = null;
                foreach (GameObject gone in scene.Where(live => !live.keptOnLoad).ToArray())
                {
                    Remove(gone);
                }
                build();
            }
        }

        /// <summary>
        /// Fire goes down: Input.GetButtonDown("Fire1") holds for the next frame, and every enabled
        /// Player.Fire raises started.
        /// </summary>
        public static void PressFire()
        {
            firePressed = true;
            foreach (DefaultInputActions.PlayerActions player in DefaultInputActions.enabled.ToArray())
            {
                player.Fire.Raise(true);
            }
        }

        public static void ReleaseFire()
        {
            foreach (DefaultInputActions.PlayerActions player in DefaultInputActions.enabled.ToArray())
            {
                player.Fire.Raise(false);
            }
        }

        /// <summary>
        /// Makes the object an asset: it leaves the scene and its scripts never run.
        /// </summary>
        public static void MarkPrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
            scene.Remove(prefab);
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// The coroutines still running on live scripts.
        /// </summary>
        public static int Coroutines
        {
            get { return Scripts().Sum(script => script.coroutines.Count); }
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return scene.SelectMany(live => live.components.OfType<MonoBehaviour>());
        }

        internal static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
            {
                sceneToLoad = sceneName;
            }
            else
            {
                Debug.Log("Error: scene '" + sceneName + "' is not in the build, so it can't be loaded");
            }
        }

        internal static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = original.transform.position;
            Dictionary<object, object> own = new Dictionary<object, object>
            {
                [original] = copy,
                [original.transform] = copy.transform
            };
            List<Component> clones = new List<Component>();
            foreach (Component component in original.components.Where(component => !(component is Transform)))
            {
                Component clone = component.Clone();
                own[component] = clone;
                clones.Add(clone);
            }
            foreach (Component clone in clones)
            {
                for (Type type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value != null && own.TryGetValue(value, out object mine))
                        {
                            field.SetValue(clone, mine);
                        }
                    }
                }
            }
            foreach (Component clone in clones)
            {
                copy.Attach(clone);
            }
            return copy;
        }

        internal static void Destroy(GameObject obj)
        {
            if (obj != null && !doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        /// <summary>
        /// The object leaves the scene and its parent; its scripts get OnDisable and lose their
        /// coroutines.
        /// </summary>
        private static void Remove(GameObject gone)
        {
            if (gone.destroyed)
            {
                return;
            }
            gone.destroyed = true;
            scene.Remove(gone);
            gone.transform.parent = null;
            foreach (MonoBehaviour script in gone.components.OfType<MonoBehaviour>())
            {
                script.coroutines.Clear();
                Call(script, "OnDisable");
            }
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the game goes on.
        /// </summary>
        internal static void Call(MonoBehaviour script, string message)
        {
            Run(() => script.Send(message));
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log(cause.GetType().Name + ": " + cause.Message);
            }
        }
    }
}
