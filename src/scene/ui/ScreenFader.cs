/*
 * Each fade runs a coroutine that lerps the canvas group's alpha from its current value to the
 * target over DURATION. It then sets the target exactly and resolves the returned promise. FadeOut
 * goes to fully opaque and FadeIn to fully transparent. Starting from the current alpha means a
 * fade begun halfway still reaches the end in a quarter second.
 */
using System.Collections;
using RSG;
using UnityEngine;

namespace scene.ui
{
    /// <summary>
    /// Fades a full-screen canvas group in and out.
    /// </summary>
    public class ScreenFader : MonoBehaviour
    {
        public CanvasGroup canvasGroup;
        private const float DURATION = 0.25f;

        public IPromise FadeOut()
        {
            return FadeTo(1f);
        }

        public IPromise FadeIn()
        {
            return FadeTo(0f);
        }

        private IPromise FadeTo(float alpha)
        {
            Promise promise = new Promise();
            StartCoroutine(DoFade(alpha, promise));
            return promise;
        }

        private IEnumerator DoFade(float alpha, IPendingPromise promise)
        {
            float start = canvasGroup.alpha;
            // With 0.1 s frames, t takes the values 0, 0.1 and 0.2, so alpha moves 0, 0.4 and 0.8
            // of the way. Then t reaches 0.3, the loop ends, and alpha snaps to the target.
            for (float t = 0f; t < DURATION; t += Time.deltaTime)
            {
                canvasGroup.alpha = Mathf.Lerp(start, alpha, t / DURATION);
                yield return null;
            }
            canvasGroup.alpha = alpha;
            promise.Resolve();
        }
    }
}
