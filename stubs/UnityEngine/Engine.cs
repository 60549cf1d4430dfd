// Stand-in for the Unity engine's player loop, which a host program (example/, the tests) drives:
// Awake, Start and Update by reflection, coroutines, InvokeRepeating, end-of-frame Destroy, and a
// SynchronizationContext that runs `async void` continuations on the loop and logs their exceptions.
// Game time is simulated in whole milliseconds. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The longest frame, in seconds.</summary>
        public const float FrameStep = 0.1f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, long next, long rate)> invokes = new List<(MonoBehaviour, string, long, long)>();
        static readonly LoopContext context = new LoopContext();
        static long now, frames;

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.alive);

        /// <summary>Ends the world: every object is destroyed and the clock starts again.</summary>
        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            invokes.Clear();
            now = frames = 0;
            SceneManagement.SceneManager.loadedScene = -1;
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Wait(double seconds)
        {
            long end = now + Ms(seconds);
            // Game time here moves only by the steps given, in whole milliseconds, with frames of
            // at most 0.1 s (wait 0.25 runs frames of 100, 100 and 50 ms), unlike Unity, where
            // frames follow real elapsed time.
            do Frame(Math.Min(end - now, Ms(FrameStep)) / 1000.0);
            while (now < end);
        }

        /// <summary>One frame: Start, Update, invokes, coroutines, posted continuations, then Destroy.</summary>
        public static void Frame(double step)
        {
            now += Ms(step);
            frames++;
            var behaviours = objects.Where(o => o.alive && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours) Call(b, "Update");
            for (int i = 0; i < invokes.Count; i++)
            {
                var invoke = invokes[i];
                if (!invoke.owner.alive || invoke.next > now) continue;
                invokes[i] = (invoke.owner, invoke.method, invoke.next + invoke.rate, invoke.rate);
                Call(invoke.owner, invoke.method);
                i--;
            }
            foreach (var routine in routines.ToList())
            {
                if (Ready(routine)) Step(routine);
            }
            routines.RemoveAll(r => r.done);
            Guard(context.Drain);
            foreach (var o in doomed) Doom(o);
            doomed.Clear();
        }

        /// <summary>A button press: the public method of that name on this script.</summary>
        public static void Click(MonoBehaviour target, string method) => Guard(() => target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null));

        internal static MethodInfo Method(MonoBehaviour target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);

        internal static void Call(MonoBehaviour target, string name)
        {
            var method = Method(target, name);
            if (method != null) Guard(() => method.Invoke(target, null));
        }

        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Coroutine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        internal static void Repeat(MonoBehaviour owner, string method, float delay, float rate) => invokes.Add((owner, method, now + Ms(delay), Ms(rate)));

        static bool Ready(Coroutine routine)
        {
            // Only the owner's life is checked, not whether its object is active; Unity stops all
            // of an object's coroutines when the object is deactivated.
            if (routine.done || !routine.owner.alive || routine.frame == frames) return false;
            if (routine.waiting is WaitUntil wait) return wait.predicate();
            return routine.until <= now;
        }

        static void Step(Coroutine routine)
        {
            routine.done = true;
            Guard(() =>
            {
                if (!routine.body.MoveNext()) return;
                routine.done = false;
                routine.waiting = routine.body.Current;
                routine.frame = frames;
                routine.until = now + (routine.waiting is WaitForSeconds wait ? Ms(wait.seconds) : 0);
            });
        }

        static void Doom(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children) Doom(child.gameObject);
            }
        }

        static long Ms(double seconds) => (long)Math.Round(seconds * 1000);

        /// <summary>Runs one piece of game code as the loop does: an exception is logged and the game goes on.</summary>
        internal static void Guard(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Posted continuations run on the loop, each under Guard.</summary>
        class LoopContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback callback, object state)> posted = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posted) posted.Enqueue((d, state));
            }

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public void Drain()
            {
                while (true)
                {
                    (SendOrPostCallback callback, object state) next;
                    lock (posted)
                    {
                        if (posted.Count == 0) return;
                        next = posted.Dequeue();
                    }
                    Guard(() => next.callback(next.state));
                }
            }
        }
    }
}
