// Stand-in for the Unity engine: its player loop. It holds the active scene's objects, runs the
// frames (Start, Update, then the coroutines, Invokes and delayed Destroys that are due, then a
// scene load asked for during the frame) and loads scenes from the build list that the host gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: scene names by build index.</summary>
        public static string[] scenes;
        /// <summary>Fills a newly loaded scene with its objects; the host sets it.</summary>
        public static Action<string> fill;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene;
        internal static int? pending;
        static double time;
        static readonly List<Timer> timers = new List<Timer>();

        class Timer
        {
            public double at;
            public MonoBehaviour owner;
            public Action run;
        }

        public static void Load(int index)
        {
            objects.Clear();
            timers.Clear();
            pending = null;
            scene = index;
            Console.WriteLine(scenes[index]);
            fill(scenes[index]);
        }

        /// <summary>Runs one frame of the given unscaled length; true when it ended in a scene load.</summary>
        public static bool Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in Scripts().Where(s => s.gameObject.activeInHierarchy))
                script.Call("Update");
            foreach (var timer in timers.Where(t => t.at <= time).OrderBy(t => t.at).ToList())
            {
                timers.Remove(timer);
                if (timer.owner == null || objects.Contains(timer.owner.gameObject))
                    timer.run();
            }
            if (pending is int index)
            {
                Load(index);
                return true;
            }
            return false;
        }

        internal static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void After(float seconds, MonoBehaviour owner, Action run) =>
            timers.Add(new Timer { at = time + seconds, owner = owner, run = run });

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                After((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Step(owner, routine));
        }
    }
}
