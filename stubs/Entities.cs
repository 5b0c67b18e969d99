// A stand-in for the engine: component systems over the scene's objects, and the World that runs a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Unity.Entities
{
    public abstract class ComponentSystem
    {
        bool running;

        protected EntityQueryBuilder Entities { get; } = new EntityQueryBuilder();

        protected virtual void OnStartRunning()
        {
        }

        protected abstract void OnUpdate();

        internal void Update()
        {
            if (!running)
            {
                running = true;
                OnStartRunning();
            }
            OnUpdate();
        }
    }

    /// <summary>
    /// Runs a lambda on each active object that carries all of its component types.
    /// </summary>
    public class EntityQueryBuilder
    {
        public void ForEach<T1>(Action<T1> f) => Each(c => f((T1)c[0]), typeof(T1));
        public void ForEach<T1, T2>(Action<T1, T2> f) => Each(c => f((T1)c[0], (T2)c[1]), typeof(T1), typeof(T2));
        public void ForEach<T1, T2, T3>(Action<T1, T2, T3> f) =>
            Each(c => f((T1)c[0], (T2)c[1], (T3)c[2]), typeof(T1), typeof(T2), typeof(T3));
        public void ForEach<T1, T2, T3, T4>(Action<T1, T2, T3, T4> f) =>
            Each(c => f((T1)c[0], (T2)c[1], (T3)c[2], (T4)c[3]), typeof(T1), typeof(T2), typeof(T3), typeof(T4));
        public void ForEach<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> f) =>
            Each(c => f((T1)c[0], (T2)c[1], (T3)c[2], (T4)c[3], (T5)c[4]), typeof(T1), typeof(T2), typeof(T3), typeof(T4), typeof(T5));
        public void ForEach<T1, T2, T3, T4, T5, T6>(Action<T1, T2, T3, T4, T5, T6> f) =>
            Each(c => f((T1)c[0], (T2)c[1], (T3)c[2], (T4)c[3], (T5)c[4], (T6)c[5]), typeof(T1), typeof(T2), typeof(T3), typeof(T4), typeof(T5), typeof(T6));

        static void Each(Action<object[]> f, params Type[] types)
        {
            foreach (GameObject o in GameObject.active)
            {
                object[] components = types.Select(o.GetComponent).ToArray();
                if (o.activeSelf && components.All(c => c != null))
                {
                    f(components);
                }
            }
        }
    }

    /// <summary>
    /// One of every component system of the game, in order of type name; Update runs a frame.
    /// </summary>
    public class World
    {
        /// <summary>
        /// Queues the continuations of the systems' awaits to run at the start of a frame.
        /// </summary>
        class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

            public void RunQueued()
            {
                for (int n = queue.Count; n > 0 && queue.TryDequeue(out (SendOrPostCallback d, object state) c); n--)
                {
                    c.d(c.state);
                }
            }
        }

        readonly FrameContext context = new FrameContext();
        readonly List<ComponentSystem> systems;

        public World(Assembly game)
        {
            systems = game.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ComponentSystem)) && !t.IsAbstract)
                .OrderBy(t => t.Name, StringComparer.Ordinal)
                .Select(t => (ComponentSystem)Activator.CreateInstance(t))
                .ToList();
        }

        /// <summary>
        /// A frame: queued continuations, Start on scripts not yet started, the systems, the
        /// animators, the physics step, then a pending scene load.
        /// </summary>
        public void Update()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            context.RunQueued();
            foreach (GameObject o in GameObject.active)
            {
                foreach (MonoBehaviour script in o.Components.OfType<MonoBehaviour>().Where(s => !s.started).ToArray())
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            foreach (ComponentSystem system in systems)
            {
                system.Update();
            }
            foreach (GameObject o in GameObject.active)
            {
                Animator animator = o.GetComponent<Animator>();
                if (animator && animator.enabled)
                {
                    animator.Step(Time.deltaTime);
                }
            }
            Rigidbody2D.Step();
            Input.mouseButtonDown = false;
            SceneManager.LoadPending();
        }
    }
}
