// Stand-in for the Unity engine: the scene, the frame loop that the host drives, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The host's side of the engine: it runs frames of a fixed step and clears the scene.
    /// </summary>
    public static class Engine {
        public const float FRAME_TIME = 0.02f;

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frame;

        /// <summary>
        /// Awake then Start once for each behaviour on an active object, Update on the active ones,
        /// then the coroutines that are due resume.
        /// </summary>
        public static void RunFrame() {
            Time.deltaTime = FRAME_TIME;
            time += FRAME_TIME;
            frame++;

            var behaviours = SceneComponents().OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.awoken).ToList()) {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in behaviours.Where(b => !b.started).ToList()) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy && !b.destroyed)) {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList()) {
                if (coroutine.IsDue()) {
                    Step(coroutine);
                }
            }
        }

        public static void Run(float seconds) {
            for (var i = 0; i < Math.Round(seconds / FRAME_TIME); i++) {
                RunFrame();
            }
        }

        /// <summary>
        /// Destroys every object of the scene, so that a new scene starts clean.
        /// </summary>
        public static void ClearScene() {
            foreach (var gameObject in sceneObjects.ToList()) {
                gameObject.DestroyHierarchy();
            }
            coroutines.Clear();
        }

        /// <summary>
        /// Takes the object and its hierarchy out of the scene, as a prefab or a loaded asset.
        /// </summary>
        public static T ToAsset<T>(T original) where T : Component {
            foreach (var gameObject in original.gameObject.Hierarchy()) {
                sceneObjects.Remove(gameObject);
            }
            return original;
        }

        internal static IEnumerable<Component> SceneComponents() {
            return sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        internal static void Step(Coroutine coroutine) {
            if (!coroutine.routine.MoveNext()) {
                coroutine.Stop();
                foreach (var waiting in coroutines.Where(c => c.waitingOn == coroutine).ToList()) {
                    waiting.waitingOn = null;
                    Step(waiting);
                }
            } else if (!coroutine.finished) {
                var current = coroutine.routine.Current;
                coroutine.resumeFrame = frame + 1;
                coroutine.resumeTime = current is WaitForSeconds wait ? time + wait.seconds : 0;
                coroutine.waitingOn = current is Coroutine other && !other.finished ? other : null;
            }
        }

        /// <summary>
        /// Calls the behaviour's message method, private ones of its base classes included.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message) {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }
    }

    public sealed class Coroutine {
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal bool finished;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine waitingOn;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) {
            this.routine = routine;
            this.owner = owner;
        }

        internal bool IsDue() {
            return !finished && waitingOn == null && Engine.frame >= resumeFrame && Engine.time + 1e-6 >= resumeTime;
        }

        internal void Stop() {
            finished = true;
            Engine.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }
}
