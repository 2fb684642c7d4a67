// Stand-in for DOTween (DG.Tweening): linear tweens that move a local position or a CanvasGroup's
// alpha from where it is to the target, a step each frame, over the duration.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            var from = target.localPosition;
            Frames.Start(target, Tween(duration, t => target.localPosition = Vector3.Lerp(from, endValue, t)));
        }

        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            Frames.Start(target, Tween(duration, t => target.alpha = Mathf.Lerp(from, endValue, t)));
        }

        static IEnumerator Tween(float duration, Action<float> apply)
        {
            for (float elapsed = 0; elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                apply(elapsed / duration);
            }
        }
    }
}
