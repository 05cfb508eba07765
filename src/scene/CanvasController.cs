/*
 * Picks the canvas scaler's reference resolution whenever the screen size actually changes. Large
 * fullscreen displays under 360 dpi use their native size. Other screens keep their short side
 * fixed: a height of 1080 when at least as wide as 16:9, a width of 1920 when narrower.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace scene
{
    public class CanvasController : UIBehaviour
    {
        private static readonly float AR = 1920 / 1080f;

        public CanvasScaler canvasScaler;
        private int _prevWidth;
        private int _prevHeight;

        protected override void OnRectTransformDimensionsChange()
        {
            if (Screen.width == this._prevWidth && Screen.height == this._prevHeight)
            {
                return;
            }

            this.ChangeReferenceResolution();

            this._prevWidth = Screen.width;
            this._prevHeight = Screen.height;
        }

        private static bool IsInRange(float x, float min, float max)
        {
            // Bounds are strict, so a reported dpi of 0 fails.
            return x > min && x < max;
        }

        private void ChangeReferenceResolution()
        {
            if (Screen.width >= 1920 &&
                Screen.height >= 1080 &&
                Screen.fullScreen &&
                IsInRange(Screen.dpi, 0, 360))
            {
                canvasScaler.referenceResolution = new UnityEngine.Vector2(Screen.width, Screen.height);
            }
            else
            {
                // Example: 2560x1080 gives about 2.37, wider than 16:9, so the reference becomes
                // 2560x1080; 1080x1920 gives 0.5625, so it becomes 1920x3413.
                float aspectRatio = Screen.width / (float)Screen.height;

                if (aspectRatio >= AR)
                { // Average screen
                    canvasScaler.referenceResolution = new UnityEngine.Vector2(aspectRatio * 1080, 1080);
                }
                else
                { // Very tall screen
                    canvasScaler.referenceResolution = new UnityEngine.Vector2(1920, 1920 / aspectRatio);
                }
            }
        }
    }
}
