// Stand-in for the Unity engine's player loop: the frame loop that the host program drives.
// Not part of Unity's API; it is what the host (host/) and the other stand-ins hook into.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Called once a frame, after the scripts' Update, LateUpdate and coroutines.
        public static event Action OnFrame;

        static readonly List<Action> posted = new List<Action>();
        public static readonly LoopScheduler Scheduler = new LoopScheduler();
        public static readonly LoopContext Context = new LoopContext();
        public static bool QuitRequested;

        // Runs the action on the loop's thread as part of the next frame's work.
        public static void Post(Action action)
        {
            lock (posted) posted.Add(action);
        }

        internal static void RunPosted()
        {
            List<Action> now;
            lock (posted) { now = new List<Action>(posted); posted.Clear(); }
            foreach (var a in now) Guard(a);
        }

        internal static void RaiseFrame()
        {
            var h = OnFrame;
            if (h != null) foreach (Action a in h.GetInvocationList()) Guard(a);
        }

        // Runs script code as Unity does: an exception is logged and the loop goes on.
        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // Task continuations that the game hangs on the stand-ins' tasks run here, on the loop's thread.
        public sealed class LoopScheduler : TaskScheduler
        {
            protected override void QueueTask(Task task) { Post(() => TryExecuteTask(task)); }
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => Array.Empty<Task>();
        }

        // Unity's main thread holds a synchronization context that posts work to the player loop; this is the loop's.
        public sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { EngineLoop.Post(() => d(state)); }
        }
    }
}
