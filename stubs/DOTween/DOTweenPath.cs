// Stand-in for DOTween Pro's DOTweenPath: moves its transform through waypoints set in the scene.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>Waypoints after the start position; offsets from it when relative.</summary>
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1, delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true, relative, isLocal;
        Tween tween;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        public void DOPlay()
        {
            // A copy made by Instantiate shares the original's tween until it makes its own.
            if (tween == null || !ReferenceEquals(tween.target, transform))
            {
                var t = transform;
                tween = isLocal
                    ? ShortcutExtensions.Path(t, () => t.localPosition, v => t.localPosition = v, wps, duration, relative)
                    : ShortcutExtensions.Path(t, () => t.position, v => t.position = v, wps, duration, relative);
                tween.SetEase(easeType).SetLoops(loops, loopType).SetDelay(delay);
            }
            tween.Play();
        }

        public void DOPause() => tween?.Pause();
    }
}
