// Stand-in for the DOTween plug-in (DG.Tweening): a small working tween engine written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Only Normal exists here; DOTween also offers Late, Fixed and Manual updates.
    /// </summary>
    public enum UpdateType
    {
        Normal
    }

    /// <summary>
    /// Animates one value: starts after its delay, plays its loops, completes.
    /// </summary>
    public abstract class Tween
    {
        internal object Target;
        internal float Duration;
        internal float Delay;
        internal int Loops = 1;
        internal LoopType LoopType;
        internal bool Relative;
        internal bool IsIndependentUpdate;
        internal TweenCallback StartCallback;
        internal TweenCallback CompleteCallback;
        internal bool Active = true;

        private float _elapsed;
        private bool _started;

        /// <summary>Reads the start value and works out the end value.</summary>
        internal abstract void Capture();

        /// <summary>Sets the target to the value at position t (0 start, 1 end).</summary>
        internal abstract void Apply(float t);

        /// <summary>With complete the target takes its final value and OnComplete fires.</summary>
        public void Kill(bool complete = false)
        {
            if (!Active)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            Active = false;
        }

        internal void Advance(float dt)
        {
            _elapsed += dt;
            if (_elapsed < Delay)
            {
                return;
            }
            if (!_started)
            {
                Begin();
                if (!Active)
                {
                    return;
                }
            }

            float p = Duration > 0 ? (_elapsed - Delay) / Duration : Loops;
            if (Loops >= 0 && p >= Loops)
            {
                Complete();
                return;
            }
            int loop = (int)Math.Floor(p);
            float t = p - loop;
            Apply(LoopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
        }

        private void Begin()
        {
            _started = true;
            Capture();
            StartCallback?.Invoke();
        }

        /// <summary>Ends at the end value, or at the start after an even number of yoyo plays.</summary>
        private void Complete()
        {
            if (!_started)
            {
                Begin();
            }
            Apply(LoopType == LoopType.Yoyo && Loops > 0 && Loops % 2 == 0 ? 0 : 1);
            Active = false;
            CompleteCallback?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Plays from the given value to the current one, set at once.</summary>
        public abstract Tweener From();
    }

    /// <summary>
    /// Tweens a T through get/set; mix(a, b, s, u) = a * s + b * u interpolates and adds.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> _get;
        private readonly Action<T> _set;
        private readonly Func<T, T, float, float, T> _mix;
        private readonly T _given;
        private T _start;
        private T _end;
        private bool _from;

        public ValueTweener(Func<T> get, Action<T> set, T given, Func<T, T, float, float, T> mix)
        {
            _get = get;
            _set = set;
            _given = given;
            _mix = mix;
        }

        private T Other(T value)
        {
            return Relative ? _mix(value, _given, 1, 1) : _given;
        }

        public override Tweener From()
        {
            _from = true;
            _end = _get();
            _start = Other(_end);
            _set(_start);
            return this;
        }

        internal override void Capture()
        {
            if (_from)
            {
                return;
            }
            _start = _get();
            _end = Other(_start);
        }

        internal override void Apply(float t)
        {
            // Interpolates linearly; DOTween eases with OutQuad by default, so values partway
            // through a tween differ from the real plug-in.
            _set(_mix(_start, _end, 1 - t, t));
        }
    }

    /// <summary>The running tweens, advanced every frame by a hidden "[DOTween]" object.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _updater;

        internal static T Add<T>(T tween, object target, float duration) where T : Tween
        {
            // When the host has destroyed the updater, the tweens of that world are dropped.
            if (_updater == null)
            {
                _tweens.Clear();
                GameObject updater = new GameObject("[DOTween]");
                _updater = updater.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            tween.Target = target;
            tween.Duration = duration;
            _tweens.Add(tween);
            return tween;
        }

        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.Active && ReferenceEquals(tween.Target, target))
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            _tweens.RemoveAll(t => !t.Active);
            return count;
        }

        public static bool IsTweening(object target)
        {
            return _tweens.Exists(t => t.Active && ReferenceEquals(t.Target, target));
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.Target is UnityEngine.Object unityTarget && unityTarget == null)
                {
                    tween.Active = false;
                }
                if (tween.Active)
                {
                    tween.Advance(tween.IsIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }
            _tweens.RemoveAll(t => !t.Active);
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private float _realtime;

        private void Awake()
        {
            _realtime = Time.realtimeSinceStartup;
        }

        private void Update()
        {
            float now = Time.realtimeSinceStartup;
            DOTween.Update(Time.deltaTime, now - _realtime);
            _realtime = now;
        }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Mix(Vector3 a, Vector3 b, float s, float u)
        {
            return new Vector3(a.x * s + b.x * u, a.y * s + b.y * u, a.z * s + b.z * u);
        }

        private static Vector2 Mix(Vector2 a, Vector2 b, float s, float u)
        {
            return new Vector2(a.x * s + b.x * u, a.y * s + b.y * u);
        }

        private static Color Mix(Color a, Color b, float s, float u)
        {
            return new Color(a.r * s + b.r * u, a.g * s + b.g * u, a.b * s + b.b * u, a.a * s + b.a * u);
        }

        private static float Mix(float a, float b, float s, float u)
        {
            return a * s + b * u;
        }

        private static Tweener Fade(Component target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(() => get().a, a => { Color c = get(); c.a = a; set(c); }, endValue, Mix), target, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(() => target.position, v => target.position = v, endValue, Mix), target, duration);
        }

        /// <summary>The rigidbody is the target (IsTweening(rigidbody)); its object moves.</summary>
        public static Tweener DOMoveX(this Rigidbody target, float endValue, float duration)
        {
            Transform transform = target.transform;
            // Sets transform.position directly, whereas DOTween's rigidbody shortcut moves the
            // body through Rigidbody.MovePosition.
            return DOTween.Add(new ValueTweener<float>(() => transform.position.x,
                x => transform.position = new Vector3(x, transform.position.y, transform.position.z), endValue, Mix), target, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector2>(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, Mix), target, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, Mix), target, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        /// <summary>Number of plays, -1 forever; 2 yoyo plays go there and back.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.Loops = loops;
            t.LoopType = loopType;
            return t;
        }

        /// <summary>With isIndependentUpdate the tween runs in unscaled time.</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            // updateType is ignored: every tween advances in the updater's Update, whereas DOTween
            // would run a Late or Fixed tween in those loops.
            t.IsIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.Relative = true;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.StartCallback = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.CompleteCallback = action;
            return t;
        }
    }
}
