// Stand-in for DOTween (DG.Tweening): real tweens of positions, scales, rotations and scroll
// positions, run on the simulated clock of the Unity stand-in, with loops, relative ends and
// OnComplete. Shakes wobble and come back to where they started.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        /// <summary>
        /// All three arguments are ignored here. Real DOTween uses them to set recycling, safe mode
        /// and logging.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { Hook(); }
        public static Sequence Sequence() { Hook(); var s = new Sequence(); running.Add(s); return s; }

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.FrameHooks += () =>
            {
                foreach (var t in running.ToList())
                    if (t.Advance(Time.deltaTime)) running.Remove(t);
            };
            Engine.Resetting += () => running.Clear();
        }
        internal static T Start<T>(T t) where T : Tween { Hook(); running.Add(t); return t; }
    }

    public abstract class Tween
    {
        internal float elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool relative, started;
        internal TweenCallback onComplete;
        internal abstract float Length { get; }
        internal abstract void Begin();
        internal abstract void Apply(float t, bool backwards);

        /// <summary>Moves the tween on by dt; true once it is over.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (!started) { started = true; Begin(); }
            float length = Length;
            float time = elapsed - loopsDone * length;
            while (length > 0 && time >= length && (loops < 0 || loopsDone < loops - 1))
            {
                loopsDone++;
                time -= length;
                // For a non-relative Incremental tween, Begin reads the current value but keeps
                // the same end, so later loops stay at the end. Real DOTween moves the end on by
                // the same step each loop.
                if (loopType == LoopType.Restart || loopType == LoopType.Incremental) Begin();
            }
            bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            bool over = loops >= 0 && loopsDone >= loops - 1 && time >= length;
            Apply(length <= 0 ? 1 : Mathf.Clamp01(time / length), backwards);
            if (over) onComplete?.Invoke();
            return over;
        }

        public float Duration(bool includeLoops = true) { return Length * (includeLoops && loops > 0 ? loops : 1); }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        readonly float shake;
        static readonly System.Random random = new System.Random();
        static float Wobble(float s) { return (float)(random.NextDouble() * 2 - 1) * s; }
        Vector3 from, to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, float shake = 0)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.shake = shake;
        }
        internal override float Length { get { return duration; } }
        internal override void Begin()
        {
            from = getter();
            to = shake > 0 ? from : relative ? from + endValue : endValue;
        }
        /// <summary>
        /// Values move linearly in t. Real DOTween eases with OutQuad unless another ease is set.
        /// </summary>
        internal override void Apply(float t, bool backwards)
        {
            if (backwards) t = 1 - t;
            if (shake > 0 && t < 1)
            {
                float s = shake * (1 - t);
                setter(from + new Vector3(Wobble(s), Wobble(s), 0));
            }
            else setter(Vector3.LerpUnclamped(from, to, t));
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;
        internal override float Length { get { return items.Count == 0 ? 0 : items.Max(i => i.Key + i.Value.Duration()); } }
        Sequence Add(float at, Tween t)
        {
            DOTween.running.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(at, t));
            return this;
        }
        public Sequence Append(Tween t) { lastStart = Length; return Add(lastStart, t); }
        public Sequence Join(Tween t) { return Add(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t); }
        internal override void Begin() { }
        internal override void Apply(float t, bool backwards)
        {
            float now = (backwards ? 1 - t : t) * Length;
            foreach (var item in items)
            {
                var tween = item.Value;
                float local = now - item.Key;
                if (local < 0) continue;
                if (!tween.started) { tween.started = true; tween.Begin(); }
                float len = tween.Length;
                tween.Apply(len <= 0 ? 1 : Mathf.Clamp01(local / len), false);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.relative = isRelative; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, Vector3 end, float d) { return DOTween.Start(new Tweener(() => t.position, v => { if (t != null) t.position = v; }, end, d)); }
        static Tweener Scale(Transform t, Vector3 end, float d) { return DOTween.Start(new Tweener(() => t.localScale, v => { if (t != null) t.localScale = v; }, end, d)); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return Move(t, endValue, duration); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here and in the other shortcuts. Real DOTween
            // rounds the values to whole numbers when it is true.
            return DOTween.Start(new Tweener(() => new Vector3(t.position.x, 0, 0), v => { if (t != null) t.position = new Vector3(v.x, t.position.y, t.position.z); }, new Vector3(endValue, 0, 0), duration));
        }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Start(new Tweener(() => new Vector3(t.position.y, 0, 0), v => { if (t != null) t.position = new Vector3(t.position.x, v.x, t.position.z); }, new Vector3(endValue, 0, 0), duration));
        }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return Scale(t, endValue, duration); }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return Scale(t, Vector3.one * endValue, duration); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return DOTween.Start(new Tweener(() => new Vector3(t.localScale.y, 0, 0), v => { if (t != null) t.localScale = new Vector3(t.localScale.x, v.x, t.localScale.z); }, new Vector3(endValue, 0, 0), duration));
        }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Start(new Tweener(() => t.localEulerAngles, v => { if (t != null) t.localEulerAngles = v; }, endValue, duration));
        }
        /// <summary>
        /// Vibrato, randomness and fadeOut are ignored here and in DOShakePosition, and the wobble
        /// always fades. Real DOTween honours them, including no fade when fadeOut is false.
        /// </summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return DOTween.Start(new Tweener(() => t.localScale, v => { if (t != null) t.localScale = v; }, Vector3.zero, duration, strength));
        }
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Start(new Tweener(() => t.localPosition, v => { if (t != null) t.localPosition = v; }, Vector3.zero, duration, strength));
        }
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Start(new Tweener(() => new Vector3(t.anchoredPosition.y, 0, 0), v => { if (t != null) t.anchoredPosition = new Vector2(t.anchoredPosition.x, v.x); }, new Vector3(endValue, 0, 0), duration));
        }
        public static Tweener DONormalizedPos(this ScrollRect s, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Start(new Tweener(() => s.normalizedPosition, v => { if (s != null) s.normalizedPosition = v; }, endValue, duration));
        }
    }
}
