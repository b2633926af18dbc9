// Stand-in for DOTween's Tween/Tweener/Sequence: tweens and sequences run on the engine's frames (Engine.AfterUpdate).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InQuad, OutQuad, OutCubic, OutQuint, OutExpo, OutBack, InFlash }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum AutoPlay { AutoPlaySequences = 1, AutoPlayTweeners, All }

    public abstract class Tween
    {
        internal object id, target;
        internal float duration, elapsed;
        internal int loops = 1, doneLoops;
        internal Ease ease = Ease.OutQuad;
        internal bool playing, killed, sequenced, started, complete, unscaled;
        internal TweenCallback onComplete, onStepComplete;

        internal Tween(bool isSequence)
        {
            AutoPlay a = DOTween.defaultAutoPlay;
            playing = a == AutoPlay.All || a == (isSequence ? AutoPlay.AutoPlaySequences : AutoPlay.AutoPlayTweeners);
            unscaled = DOTween.defaultTimeScaleIndependent;
            TweenManager.active.Add(this);
        }

        // Sets the tween to position pos (0..duration) of its current loop.
        internal abstract void Render(float pos, bool callbacks);
        internal virtual void Rewind() { }

        internal bool TargetGone { get { UnityEngine.Object o = target as UnityEngine.Object; return target is UnityEngine.Object && o == null; } }

        internal void Advance(float dt)
        {
            if (!playing || killed || complete) return;
            if (TargetGone) { killed = true; return; }
            elapsed += dt;
            while (!killed)
            {
                if (duration > 0 && elapsed < duration) { Render(elapsed, true); return; }
                Render(duration, true);
                if (killed) return;
                doneLoops++;
                Fire(onStepComplete);
                if (loops >= 0 && doneLoops >= Math.Max(loops, 1)) { Finish(); return; }
                elapsed = duration > 0 ? elapsed - duration : 0;
                Rewind();
                if (duration <= 0) return;
            }
        }

        internal void Finish()
        {
            complete = true; playing = false;
            Fire(onComplete);
            killed = true;
        }

        internal void DoComplete(bool withCallbacks)
        {
            if (killed || complete || loops < 0) return;
            Render(duration, withCallbacks);
            if (!killed) Finish();
        }

        internal void DoRestart()
        {
            if (killed) return;
            elapsed = 0; doneLoops = 0; complete = false;
            Rewind();
            playing = true;
        }

        internal static float Eval(Ease e, float t)
        {
            if (t >= 1) return 1;
            float u = 1 - t;
            switch (e)
            {
                case Ease.Linear: return t;
                // InFlash is computed as InQuad here, unlike DOTween's own flash curve.
                case Ease.InQuad: case Ease.InFlash: return t * t;
                case Ease.OutCubic: return 1 - u * u * u;
                case Ease.OutQuint: return 1 - u * u * u * u * u;
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack: { const float s = 1.70158f; return 1 - u * u * ((s + 1) * -u + s); }
                default: return t * (2 - t);
            }
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of > " + e); }
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply) : base(false)
        {
            this.target = target; this.duration = duration; this.startup = startup; this.apply = apply;
        }

        internal override void Render(float pos, bool callbacks)
        {
            if (TargetGone) return;
            if (!started) { started = true; if (startup != null) startup(); }
            apply(duration > 0 ? Eval(ease, Math.Min(Math.Max(pos / duration, 0), 1)) : 1);
        }
    }

    public sealed class Sequence : Tween
    {
        struct Item { public float at; public Tween tween; public TweenCallback cb; }
        readonly List<Item> items = new List<Item>();
        internal float lastTweenAt;
        float last = -1;

        internal Sequence() : base(true) { ease = Ease.Linear; }

        internal void Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                t.sequenced = true; t.playing = false;
                duration = Math.Max(duration, at + t.duration);
                lastTweenAt = at;
            }
            int i = items.Count;
            while (i > 0 && items[i - 1].at > at) i--;
            items.Insert(i, new Item { at = at, tween = t, cb = cb });
        }

        internal void Shift(float d)
        {
            for (int i = 0; i < items.Count; i++) { Item it = items[i]; it.at += d; items[i] = it; }
            duration += d; lastTweenAt += d;
        }

        internal override void Render(float pos, bool callbacks)
        {
            float sp = duration > 0 ? Math.Min(Math.Max(Eval(ease, pos / duration) * duration, 0), duration) : 0;
            float prev = last;
            last = sp;
            for (int i = 0; i < items.Count && !killed; i++)
            {
                Item it = items[i];
                if (it.cb != null)
                {
                    if (callbacks && prev < it.at && it.at <= sp) Fire(it.cb);
                }
                else if (sp >= it.at && prev < it.at + it.tween.duration)
                {
                    float local = sp - it.at;
                    it.tween.Render(Math.Min(local, it.tween.duration), callbacks);
                    if (local >= it.tween.duration && callbacks) { Fire(it.tween.onStepComplete); Fire(it.tween.onComplete); }
                }
            }
        }

        internal override void Rewind()
        {
            last = -1;
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].tween != null && items[i].tween.started) items[i].tween.Render(0, false);
        }
    }

    // Runs every live tween once a frame, after Update and coroutines.
    internal static class TweenManager
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static TweenManager() { Engine.AfterUpdate += Update; }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.sequenced || t.killed) continue;
                try { t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { t.killed = true; Debug.LogWarning("DOTween: a tween was killed after an error > " + e); }
            }
            active.RemoveAll(t => t.killed || t.sequenced);
        }

        internal static int Each(object targetOrId, bool all, Action<Tween> act)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
                if (!t.killed && !t.sequenced && (all || targetOrId != null && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)))) { act(t); n++; }
            return n;
        }
    }
}
