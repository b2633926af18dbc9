// Stand-in for DOTween's static class and its settings/control extensions: Sequence, To, Kill, Complete, KillAll.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static bool defaultTimeScaleIndependent;

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 a = default(Vector2);
            return new Tweener(null, duration, () => a = getter(), f => setter(a + (endValue - a) * f));
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, null, f => setter(startValue + (endValue - startValue) * f));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Each(targetOrId, false, t => { if (complete) t.DoComplete(false); t.killed = true; });
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            return TweenManager.Each(targetOrId, false, t => t.DoComplete(withCallbacks));
        }

        public static int KillAll(bool complete = false)
        {
            return TweenManager.Each(null, true, t => { if (complete) t.DoComplete(false); t.killed = true; });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t, null); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastTweenAt, t, null); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t, null); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) { s.Shift(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Add(s.duration, null, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (!t.killed && !t.complete && !t.sequenced) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        /// <summary>
        /// includeDelay and changeDelayTo are ignored here, since tweens in this stub have no
        /// delay; in DOTween they decide whether the delay is replayed and can change it.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1) { if (!t.sequenced) t.DoRestart(); }
    }
}
