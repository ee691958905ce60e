// Stand-in for DOTween (DG.Tweening): real tweens on the engine stand-in's frame loop. The value moves over the
// duration along the eased curve, onUpdate fires each frame, onComplete/OnComplete at the end, Kill(complete)
// honours its flag, and a tween whose target was destroyed is dropped without completing.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { InQuad, OutQuad, OutBounce }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;

        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal bool killed;

        internal abstract void Apply(float t);

        internal abstract void Begin(object newStartValue);

        /// <summary>Advances the tween; true when it ended.</summary>
        internal bool Tick(float dt)
        {
            if (killed) return true;
            if (!ReferenceEquals(target, null) && target == null) return true;
            elapsed += dt;
            bool end = elapsed >= duration;
            Apply(end ? 1f : Curve(ease, elapsed / duration));
            onUpdate?.Invoke();
            if (end)
            {
                killed = true;
                onComplete?.Invoke();
            }
            return end;
        }

        internal void Complete()
        {
            if (killed) return;
            killed = true;
            Apply(1f);
            onComplete?.Invoke();
        }

        private static float Curve(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1f / d) return n * t * t;
                    if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
                    if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
                    return n * (t -= 2.625f / d) * t + 0.984375f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>
    /// Apply and Begin are empty here, so a Sequence only waits out its duration and fires its
    /// callbacks, whereas DOTween's Sequence plays the tweens added to it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        internal override void Apply(float t) { }

        internal override void Begin(object newStartValue) { }
    }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();

        /// <summary>A tween at most this long (a panel opening or closing) is waited for when the host lets the game settle.</summary>
        private const float ShortTween = 0.5f;
        private static bool registered;

        internal static T Play<T>(T tween, float duration, UnityEngine.Object target) where T : Tween
        {
            if (!registered)
            {
                registered = true;
                Host.AddSystem(Update, () => running.Exists(t => t.duration <= ShortTween));
            }
            tween.duration = duration;
            tween.target = target;
            running.Add(tween);
            return tween;
        }

        private static void Update()
        {
            foreach (Tween t in running.ToArray())
            {
                bool ended;
                try
                {
                    ended = t.Tick(Time.deltaTime);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                    ended = true;
                }
                if (ended) running.Remove(t);
            }
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, (a, b, k) => a + (b - a) * k);
            return Play(t, duration, null);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            var t = new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, (a, b, k) => a + (b - a) * k);
            return Play(t, duration, null);
        }
    }

    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, end, Vector3.Lerp);
            return DOTween.Play(t, duration, target);
        }

        /// <summary>
        /// snapping is ignored in this stub; DOTween rounds the animated values to whole numbers
        /// when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vector(target, () => target.position, v => target.position = v, endValue, duration);

        /// <summary>
        /// Tweens the whole position, with y and z fixed at their values when the call is made.
        /// DOTween's DOMoveX changes only x, so y and z moved by other code during the tween are
        /// overwritten here but not there.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Vector(target, () => target.position, v => target.position = v, new Vector3(endValue, target.position.y, target.position.z), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Vector(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, target.localPosition.y, target.localPosition.z), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
            => Vector(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, target.localScale.y, target.localScale.z), duration);

        /// <summary>
        /// mode is ignored and the angles are interpolated component by component; DOTween's
        /// default Fast mode takes the shortest rotation.
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.euler, v => target.euler = v, endValue, Vector3.Lerp);
            return DOTween.Play(t, duration, target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        /// <summary>
        /// amplitude and period are ignored here; in DOTween they shape the Back and Elastic eases.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static Tweener ChangeStartValue(this Tweener t, object newStartValue, float newDuration = -1f)
        {
            t.Begin(newStartValue);
            if (newDuration > 0f) t.duration = newDuration;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete) t.Complete();
            t.killed = true;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T2> getter;
        private readonly DOSetter<T2> setter;
        private readonly T2 endValue;
        private readonly Func<T2, T2, float, T2> lerp;
        private T2 startValue;
        private bool begun;

        internal TweenerCore(DOGetter<T2> getter, DOSetter<T2> setter, T2 endValue, Func<T2, T2, float, T2> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.lerp = lerp;
        }

        internal override void Begin(object newStartValue)
        {
            startValue = (T2)newStartValue;
            begun = true;
        }

        internal override void Apply(float t)
        {
            if (!begun) Begin(getter());
            setter(lerp(startValue, endValue, t));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }

    public struct VectorOptions { }

    public struct QuaternionOptions { }
}
