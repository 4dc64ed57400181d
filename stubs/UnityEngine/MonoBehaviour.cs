// Stand-in for UnityEngine's MonoBehaviour and Coroutine: coroutines stepped by the engine's frame loop (engine stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            return StartRoutine(m.Invoke(this, null) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutine.running.ToArray())
                if (c.owner == this && c.methodName == methodName) c.Stop();
        }

        internal void StopAllRoutines()
        {
            foreach (Coroutine c in Coroutine.running.ToArray())
                if (c.owner == this) c.Stop();
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            Coroutine.running.Add(c);
            c.Step();
            return c;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        int resumeFrame;          // for `yield return null` and anything else: the next frame
        float resumeTime = -1;    // for WaitForSeconds
        WWW waitWww;              // for WWW
        Coroutine waitFor;        // for a nested routine

        internal void Stop() { done = true; running.Remove(this); }

        internal bool Due()
        {
            if (done) return false;
            if (waitFor != null) return waitFor.done;
            if (waitWww != null) return waitWww.isDone && Time.frameCount >= resumeFrame;
            if (resumeTime >= 0) return Time.time >= resumeTime - 1e-4f;
            return Time.frameCount >= resumeFrame;
        }

        // Runs the routine up to its next yield and records what it waits for.
        internal void Step()
        {
            while (!done)
            {
                waitFor = null; waitWww = null; resumeTime = -1;
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
                if (!more) { Finish(); return; }

                object y = routine.Current;
                resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                else if (y is WWW www) waitWww = www;
                else if (y is Coroutine c) waitFor = c;
                else if (y is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
                if (waitFor != null && waitFor.done) continue;   // the nested routine already ended: go on at once
                return;
            }
        }

        void Finish()
        {
            Stop();
            foreach (Coroutine c in running.ToArray())
                if (c.waitFor == this && !c.done) c.Step();
        }

        // Resumes every routine whose wait is over (the engine calls this once a frame).
        internal static void ResumeDue()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == null || c.owner.destroyed) { c.Stop(); continue; }
                if (c.Due()) c.Step();
            }
        }
    }
}
