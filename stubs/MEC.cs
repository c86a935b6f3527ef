// Stand-in for MEC (More Effective Coroutines): IEnumerator<float> coroutines run on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int id;

        internal CoroutineHandle(int id) { this.id = id; }
    }

    public static class Timing
    {
        // A coroutine yields the local time at which it resumes: 0 or a past time resumes it next frame.
        class Routine
        {
            public int id;
            public IEnumerator<float> body;
            public float resumeAt;
            public int steppedFrame;
            public bool done;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static float localTime;
        static int frame;
        static int lastId;
        static bool hooked;

        // Runs the coroutine to its first yield now, then on the frame loop.
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnFrame += Update;
            }
            var r = new Routine { id = ++lastId, body = coroutine };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle(r.id);
        }

        public static float WaitForSeconds(float waitTime)
        {
            return localTime + waitTime;
        }

        public static CoroutineHandle CallDelayed(float delay, Action action)
        {
            return RunCoroutine(Delayed(delay, action));
        }

        public static int KillCoroutines()
        {
            return Kill(r => true);
        }

        public static int KillCoroutines(CoroutineHandle handle)
        {
            return Kill(r => r.id == handle.id);
        }

        static IEnumerator<float> Delayed(float delay, Action action)
        {
            yield return WaitForSeconds(delay);
            action();
        }

        static int Kill(Predicate<Routine> match)
        {
            foreach (Routine r in routines.FindAll(match)) r.done = true;
            return routines.RemoveAll(match);
        }

        // An exception ends the coroutine.
        static void Step(Routine r)
        {
            bool more = false;
            r.steppedFrame = frame;
            EngineLoop.Guard(() => more = r.body.MoveNext());
            if (r.done) return;
            if (more)
            {
                r.resumeAt = r.body.Current;
                return;
            }
            r.done = true;
            routines.Remove(r);
        }

        static void Update()
        {
            localTime += Time.deltaTime;
            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && r.steppedFrame != frame && r.resumeAt <= localTime) Step(r);
            }
            frame++;
        }
    }
}
