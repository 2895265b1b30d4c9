// Stand-in for the DOTween plug-in (DG.Tweening): delayed calls on unscaled time, ids and Kill, and
// a position shake, run by a kept object's Update as the plug-in's own component does. Not its code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object id;
        internal bool unscaled;
        internal float start, duration;
        internal TweenCallback onUpdate, onComplete;
        internal float Now { get { return unscaled ? Time.unscaledTime : Time.time; } }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls callback after delay seconds of unscaled time.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween { unscaled = true, duration = delay, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves the target about its place, less as the shake ends, then puts it back.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            Vector3 origin = target.localPosition;
            var shake = new Tweener { duration = duration };
            shake.onUpdate = () =>
            {
                float left = strength * (1 - (shake.Now - shake.start) / duration);
                target.localPosition = origin + new Vector3(Random.Range(-left, left), Random.Range(-left, left), Random.Range(-left, left));
            };
            shake.onComplete = () => target.localPosition = origin;
            return DOTween.Add(shake);
        }
    }

    public class DOTween : MonoBehaviour
    {
        static DOTween runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTween>();
            }
            tween.start = tween.Now;
            runner.tweens.Add(tween);
            return tween;
        }

        /// <summary>Ends the tweens with this id, completing them first when complete is true.</summary>
        public static int Kill(object id, bool complete = false)
        {
            if (runner == null) return 0;
            List<Tween> killed = runner.tweens.Where(t => Equals(t.id, id)).ToList();
            foreach (Tween t in killed)
            {
                runner.tweens.Remove(t);
                if (complete && t.onComplete != null) t.onComplete();
            }
            return killed.Count;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.Now - t.start < t.duration)
                {
                    if (t.onUpdate != null) t.onUpdate();
                    continue;
                }
                tweens.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }
}
