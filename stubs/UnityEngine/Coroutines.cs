// Stand-in for Unity's coroutine types and the simulated clock (Time): each frame advances game
// time by a fixed step, so waiting a minute takes no real time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Wait;
        internal float WakeTime;
        internal int ResumeAt;
        internal bool Done;

        internal bool Ready()
        {
            if (Time.frameCount < ResumeAt) return false;
            switch (Wait)
            {
                case WaitForSeconds _: return Time.time >= WakeTime;
                case Coroutine c: return c.Done;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        internal void Complete() { isDone = true; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Game time moves only when the loop calls Advance, by one fixed step per frame; Unity's
        /// Time.time follows the real clock.
        /// </summary>
        internal static void Advance(float step) { time += step; deltaTime = step; frameCount++; }
        internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; }
    }
}
