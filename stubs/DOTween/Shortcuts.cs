// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade, DOPunchScale, ...): each sets its target every frame.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random shakeRandom = new System.Random(1);

        static Tweener Make(object target, float duration, Action startup, Action<float> apply) { return new Tweener(target, duration, startup, apply); }
        static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
        static Color Lerp(Color a, Color b, float f) { return new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f)); }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float a = 0; return Make(target, duration, () => a = target.volume, f => target.volume = Lerp(a, endValue, f));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float a = 0; return Make(target, duration, () => a = target.alpha, f => target.alpha = Lerp(a, endValue, f));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float a = 0;
            return Make(target, duration, () => a = target.color.a, f => { Color c = target.color; c.a = Lerp(a, endValue, f); target.color = c; });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color a = default(Color); return Make(target, duration, () => a = target.color, f => target.color = Lerp(a, endValue, f));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float a = 0; return Make(target, duration, () => a = target.fillAmount, f => target.fillAmount = Lerp(a, endValue, f));
        }

        /// <summary>
        /// richTextEnabled is ignored here and the text is revealed one plain character at a time,
        /// unlike DOTween, which skips rich-text tags when the flag is set.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            string a = "";
            return Make(target, duration, () => a = target.text ?? "", f =>
            {
                int n = Math.Min(endValue.Length, (int)Math.Round(endValue.Length * Math.Min(f, 1f)));
                target.text = endValue.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
            });
        }

        /// <summary>
        /// snapping is ignored by this and the other move shortcuts here, while DOTween rounds the
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 a = default(Vector3); return Make(target, duration, () => a = target.position, f => target.position = a + (endValue - a) * f);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 a = default(Vector3); return Make(target, duration, () => a = target.localPosition, f => target.localPosition = a + (endValue - a) * f);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float a = 0;
            return Make(target, duration, () => a = target.localPosition.x, f => { Vector3 p = target.localPosition; p.x = Lerp(a, endValue, f); target.localPosition = p; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float a = 0;
            return Make(target, duration, () => a = target.localPosition.y, f => { Vector3 p = target.localPosition; p.y = Lerp(a, endValue, f); target.localPosition = p; });
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 done = Vector3.zero;
            return Make(target, duration, null, f => { Vector3 now = byValue * f; target.localPosition = target.localPosition + (now - done); done = now; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 a = default(Vector3); return Make(target, duration, () => a = target.localScale, f => target.localScale = a + (endValue - a) * f);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float a = 0;
            return Make(target, duration, () => a = target.localScale.x, f => { Vector3 s = target.localScale; s.x = Lerp(a, endValue, f); target.localScale = s; });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float a = 0;
            return Make(target, duration, () => a = target.localScale.y, f => { Vector3 s = target.localScale; s.y = Lerp(a, endValue, f); target.localScale = s; });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion a = Quaternion.identity;
            if (mode == RotateMode.LocalAxisAdd) return Make(target, duration, () => a = target.rotation, f => target.rotation = a * Quaternion.Euler(endValue * f));
            return Make(target, duration, () => a = target.rotation, f => target.rotation = Quaternion.SlerpUnclamped(a, Quaternion.Euler(endValue), f));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion a = Quaternion.identity;
            if (mode == RotateMode.LocalAxisAdd) return Make(target, duration, () => a = target.localRotation, f => target.localRotation = a * Quaternion.Euler(endValue * f));
            return Make(target, duration, () => a = target.localRotation, f => target.localRotation = Quaternion.SlerpUnclamped(a, Quaternion.Euler(endValue), f));
        }

        // Goes toward the punch and back, vibrato times, fading out; ends where it started.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 a = default(Vector3);
            return Make(target, duration, () => a = target.localScale, f =>
            {
                float s = f >= 1 ? 0 : (float)Math.Sin(f * Math.PI * (vibrato + 1)) * (1 - f);
                if (s < 0) s *= elasticity;
                target.localScale = a + punch * s;
            });
        }

        // Random offsets of the given strength (fading out when fadeOut); ends where it started.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // randomness is ignored here, and the offsets come from a generator with a fixed seed,
            // so every run shakes the same way; DOTween uses randomness to vary the shake
            // direction.
            Vector3 a = default(Vector3), dir = Vector3.zero;
            int seg = -1;
            return Make(target, duration, () => a = target.localScale, f =>
            {
                int k = (int)(Math.Min(f, 1f) * Math.Max(vibrato, 1));
                if (k != seg) { seg = k; dir = new Vector3(R(), R(), R()); }
                target.localScale = f >= 1 ? a : a + dir * (strength * (fadeOut ? 1 - f : 1));
            });
        }

        static float R() { return (float)(shakeRandom.NextDouble() * 2 - 1); }

        // Moves to endValue while jumping numJumps times of height jumpPower; returns a Sequence as DOTween does.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(numJumps, 1);
            Vector3 a = default(Vector3);
            Sequence s = DOTween.Sequence();
            s.target = target;
            Tweener move = Make(target, duration, () => a = target.position, f =>
            {
                float j = f * jumps % 1f;
                target.position = a + (endValue - a) * f + Vector3.up * (jumpPower * 4 * j * (1 - j));
            });
            move.ease = Ease.Linear;
            return s.Append(move);
        }
    }
}
