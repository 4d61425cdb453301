// Stand-in for Unity: MonoBehaviour, whose messages (Awake, OnEnable, Start, Update, OnDisable)
// and coroutines the host's player loop runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal int bornFrame;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the host's frames run the rest.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        /// <summary>
        /// Stops every coroutine that was started on this script, from a coroutine or not.
        /// </summary>
        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        /// <summary>
        /// Runs the coroutine to its next yield: a WaitForSeconds resumes it in the first later
        /// frame at least that long on, anything else in the next frame.
        /// </summary>
        internal void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeFrame = Host.frameCount + 1;
            coroutine.resumeTime = Host.time + (wait == null ? 0f : wait.seconds);
        }

        /// <summary>
        /// Calls the script's own method of that name, private or not, if it has one.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(this, null);
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.coroutines = new List<Coroutine>();
            copy.started = false;
            return copy;
        }
    }

    internal class Coroutine
    {
        public IEnumerator routine;
        public int resumeFrame;
        public double resumeTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
