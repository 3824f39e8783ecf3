// Stand-in for DOTween's shortcut extensions: the DO... tweens the game starts on transforms, materials and UI.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration) =>
            DOTween.Add(new Tweener(target, duration, tw =>
            {
                float a = get(), b = tw.relative ? a + end : end;
                tw.distance = Mathf.Abs(b - a);
                return p => set(a + (b - a) * p);
            }));

        static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            DOTween.Add(new Tweener(target, duration, tw =>
            {
                Vector3 a = get(), b = tw.relative ? a + end : end;
                tw.distance = (b - a).magnitude;
                return p => set(Vector3.LerpUnclamped(a, b, p));
            }));

        static Tweener Rotation(Transform t, Func<Vector3> get, Action<Quaternion> set, Vector3 end, float duration, RotateMode mode) =>
            DOTween.Add(new Tweener(t, duration, tw =>
            {
                Vector3 a = get(), c = tw.relative ? end : end - a;
                if (!tw.relative && mode == RotateMode.Fast) c = new Vector3(Short(c.x), Short(c.y), Short(c.z));
                tw.distance = c.magnitude;
                return p => set(Quaternion.Euler(a + c * p));
            }));
        static float Short(float angle) => Mathf.Repeat(angle + 180, 360) - 180;

        /// <summary>Moves localPosition by an offset curve that starts and ends at zero.</summary>
        static Tweener Offset(Transform t, float duration, Func<float, Vector3> curve) =>
            DOTween.Add(new Tweener(t, duration, tw =>
            {
                Vector3 a = t.localPosition;
                return p => t.localPosition = a + curve(p);
            }));

        /// <summary>Moves through the waypoints from where it stands, at an even speed along the way.</summary>
        internal static Tweener Path(object target, Func<Vector3> get, Action<Vector3> set, IList<Vector3> wps, float duration, bool relative) =>
            DOTween.Add(new Tweener(target, duration, tw =>
            {
                Vector3 a = get();
                var pts = new List<Vector3> { a };
                foreach (var w in wps) pts.Add(relative ? a + w : w);
                var at = new float[pts.Count];
                for (int i = 1; i < pts.Count; i++) at[i] = at[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
                float total = at[pts.Count - 1];
                tw.distance = total;
                return p =>
                {
                    if (pts.Count < 2 || total <= 0) { set(pts[pts.Count - 1]); return; }
                    float s = p * total;
                    int i = 1;
                    while (i < pts.Count - 1 && at[i] < s) i++;
                    float len = at[i] - at[i - 1];
                    set(Vector3.LerpUnclamped(pts[i - 1], pts[i], len > 0 ? (s - at[i - 1]) / len : 1));
                };
            }));

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the tweened values to
        /// whole numbers when it is true; the same holds for every method here that takes snapping.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.position.y, y => { var v = t.position; v.y = y; t.position = v; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.localPosition.y, y => { var v = t.localPosition; v.y = y; t.localPosition = v; }, endValue, duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(Vector3.one * endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotation(t, () => t.eulerAngles, q => t.rotation = q, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotation(t, () => t.localEulerAngles, q => t.localRotation = q, endValue, duration, mode);

        /// <summary>Knocks the local position toward punch and lets it swing back, dying out by the end.</summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) =>
            Offset(t, duration, p =>
            {
                float w = Mathf.Sin(p * Mathf.PI * vibrato) * (1 - p);
                return punch * (w < 0 ? w * elasticity : w);
            });

        /// <summary>Jolts the local position between random offsets within strength, fading out, back to the start.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // randomness is ignored in this stub, unlike DOTween, where it limits how far each
            // shake's direction may turn; here each key is an offset drawn at random per axis
            // within strength.
            int n = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
            var keys = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                var r = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                keys[i] = Vector3.Scale(strength, r) * (fadeOut ? 1 - i / (float)n : 1);
            }
            return Offset(t, duration, p =>
            {
                float s = Mathf.Clamp01(p) * n;
                int i = Mathf.Min((int)s, n - 1);
                return Vector3.LerpUnclamped(keys[i], keys[i + 1], s - i);
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOPath(this Transform t, Vector3[] path, float duration) =>
            Path(t, () => t.position, v => t.position = v, path, duration, false);

        public static Tweener DOColor(this Material m, Color endValue, float duration) =>
            DOTween.Add(new Tweener(m, duration, tw =>
            {
                Color a = m.color;
                return p => m.color = new Color(a.r + (endValue.r - a.r) * p, a.g + (endValue.g - a.g) * p,
                                                a.b + (endValue.b - a.b) * p, a.a + (endValue.a - a.a) * p);
            }));

        public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
            Float(image, () => image.fillAmount, v => image.fillAmount = Mathf.Clamp01(v), endValue, duration);

        public static Tweener DOAnchorPosX(this RectTransform rt, float endValue, float duration, bool snapping = false) =>
            Float(rt, () => rt.anchoredPosition.x, x => rt.anchoredPosition = new Vector2(x, rt.anchoredPosition.y), endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform rt, float endValue, float duration, bool snapping = false) =>
            Float(rt, () => rt.anchoredPosition.y, y => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, y), endValue, duration);

        /// <summary>Kills the target's tweens (and sequences holding one); returns how many.</summary>
        public static int DOKill(this Component target) => DOTween.ForTarget(target, t => t.Kill());

        public static int DOPause(this Component target) => DOTween.ForTarget(target, t => t.Pause());
    }
}
