// The host's part of Unity (the player loop, scene files, collision messages), for tests and the start program.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Engine
    {
        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static float fixedAccumulator;

        // Exceptions thrown by game scripts; Unity logs them and goes on, so does the stand-in.
        public static readonly List<Exception> Exceptions = new List<Exception>();
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // A new, empty world: no objects, time at zero, scene 0 active (nothing built), prefs read again from disk.
        public static void Reset()
        {
            World.Reset();
            Coroutines.running.Clear();
            Invokes.Clear();
            Time.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Application.Reset();
            Physics.Reset();
            sceneBuilders.Clear();
            Exceptions.Clear();
            Debug.Lines.Clear();
            fixedAccumulator = 0f;
            ResetOthers();
        }

        // Static state of the other stand-ins (input, audio, Steam, UI...): each has an internal static StandInReset().
        static void ResetOthers()
        {
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                var m = t.GetMethod("StandInReset", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (m != null && m.GetParameters().Length == 0 && !t.ContainsGenericParameters) m.Invoke(null, null);
            }
        }

        // What a scene holds: the builder runs when the scene loads, with Awake and OnEnable held until it returns.
        public static void RegisterScene(int buildIndex, Action build) { sceneBuilders[buildIndex] = build; }

        // Loads a scene now, as the player does at start-up.
        public static void LoadScene(int buildIndex) { SceneManager.Load(buildIndex); }

        internal static void BuildScene(int index)
        {
            if (sceneBuilders.TryGetValue(index, out Action build)) Build(build);
        }

        // Builds objects as a scene file would: every component's fields are set before any Awake runs.
        public static void Build(Action build)
        {
            World.loadingDepth++;
            try { build(); }
            finally { World.loadingDepth--; }
            if (World.loadingDepth == 0) World.FinishLoading();
        }

        // One frame of Unity's player loop.
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledTime += Time.unscaledDeltaTime;
            Time.time += Time.deltaTime;
            fixedAccumulator += Time.deltaTime;
            World.RunStarts();
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    World.Broadcast("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                    Coroutines.Tick("fixed");
                }
                finally { Time.inFixedStep = false; }
            }
            World.Broadcast("Update");
            Invokes.Tick();
            Coroutines.Tick("update");
            World.Broadcast("LateUpdate");
            Coroutines.Tick("end");
            World.ProcessDestroys();
            SceneManager.ApplyPending();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        // Runs frames until the given seconds of real (unscaled) time have passed.
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Frame();
        }

        // Runs frames until the condition holds, at most the given seconds of real time; returns whether it held.
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!condition())
            {
                if (Time.unscaledTime >= end) return false;
                Frame();
            }
            return true;
        }

        // Collision and trigger messages, as the physics engine sends them to both objects (each needs an enabled collider).
        public static void TriggerEnter(GameObject a, GameObject b) { Touch(a, b, "OnTriggerEnter"); }
        public static void TriggerStay(GameObject a, GameObject b) { Touch(a, b, "OnTriggerStay"); }
        public static void TriggerExit(GameObject a, GameObject b) { Touch(a, b, "OnTriggerExit"); }
        public static void CollisionEnter(GameObject a, GameObject b) { Touch(a, b, "OnCollisionEnter"); }
        public static void CollisionExit(GameObject a, GameObject b) { Touch(a, b, "OnCollisionExit"); }
        static void Touch(GameObject a, GameObject b, string message)
        {
            if (!Touchable(a) || !Touchable(b)) return;
            bool collision = message.StartsWith("OnCollision");
            Deliver(a, b, message, collision);
            Deliver(b, a, message, collision);
        }
        // Only an object with an enabled collider takes part in a contact.
        static bool Touchable(GameObject go)
        {
            return go != null && go.GetComponents<Collider>().Any(c => c.enabled);
        }
        static void Deliver(GameObject self, GameObject other, string message, bool collision)
        {
            if (self == null || other == null || !self.activeInHierarchy) return;
            Collider otherCollider = other.GetComponent<Collider>();
            object arg = collision ? new Collision(other, otherCollider) : (object)otherCollider;
            foreach (Component c in self.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) World.Send(c, message, arg);
        }
    }
}
