/*
 * Moves a camera to CameraState targets, either animating over frames in a coroutine or jumping at
 * once, and remembers the last target. The coroutine handle doubles as the busy flag: it is set
 * while a pan runs and cleared just before listeners are told the camera is ready. OnCameraReady
 * subscribers are called at once if no pan is running, and again after each finished pan or
 * SetState. After each move the sound controller is moved to the camera's position.
 */
using System.Collections;
using JetBrains.Annotations;
using drataVio.core;
using RSG;
using UnityEngine;
using scene.audio;
using scene.ui;

namespace scene
{
    public abstract class ACameraController : MonoBehaviour
    {
        public delegate void OnCameraReadyDelegate(Camera camera);

        // assigned via editor
        [UsedImplicitly]
        public Camera camera;

        [UsedImplicitly]
        public ScreenFader screenFader;

        // instances
        private OnCameraReadyDelegate _onCameraReady;

        private CameraState _currentState;

        private Coroutine _animationCoroutine;

        public event OnCameraReadyDelegate OnCameraReady
        {
            add
            {
                _onCameraReady += value;

                // A subscriber added while idle gets the camera right away instead of waiting for
                // the next move.
                if (_animationCoroutine == null)
                    value(camera);
            }
            remove { _onCameraReady -= value; }
        }

        public bool IsAnimating()
        {
            return _animationCoroutine != null;
        }

        public bool IsLocked()
        {
            return _currentState.locked;
        }

        [UsedImplicitly]
        public IPromise FadeOut()
        {
            return screenFader.FadeOut();
        }

        [UsedImplicitly]
        public IPromise FadeIn()
        {
            return screenFader.FadeIn();
        }

        [UsedImplicitly]
        public IPromise FadeOutIn()
        {
            return FadeOut().Then(FadeIn);
        }

        /// <summary>
        /// Starting a second pan stops the first, so only one drives the camera.
        /// </summary>
        public IPromise PanTo(CameraState target)
        {
            // The stopped pan's promise is never resolved, and its partly reached pose becomes the
            // next pan's origin.
            if (_animationCoroutine != null)
                StopCoroutine(_animationCoroutine);

            Promise promise = new Promise();
            _animationCoroutine = StartCoroutine(DoPanTo(target, promise));
            return promise;
        }

        private IEnumerator DoPanTo(CameraState target, IPendingPromise promise)
        {
            // The origin pose is read from the live camera, so a pan starts from wherever the
            // camera really is; speed and lock come from the previous state, which must already be
            // set.
            CameraState origin = new CameraState(camera, _currentState);
            {
                // Speed comes from the origin, not the target; a speed of 0.5 takes about two
                // seconds, and a final step past 1 is clamped by Lerp to the target.
                for (float progress = 0f; ; progress += origin.animationSpeed * Time.deltaTime)
                {
                    camera.transform.localRotation = Quaternion.Lerp(origin.rotation, target.rotation, progress);
                    camera.transform.localPosition = Vector3.Lerp(origin.position, target.position, progress);
                    camera.fieldOfView = Mathf.Lerp(origin.fieldOfView, target.fieldOfView, progress);

                    if (progress >= 1f)
                        break;

                    yield return null;
                }
            }

            _currentState = target;

            MoveSoundController();

            // coroutine is done BEFORE invoking onCameraReady
            _animationCoroutine = null;

            // Listeners run before the promise resolves, so code chained on the promise sees their
            // effects.
            if (_onCameraReady != null)
                _onCameraReady(camera);

            promise.Resolve();
        }

        public void SetState(CameraState state)
        {
            if (_animationCoroutine != null)
                StopCoroutine(_animationCoroutine);
            _animationCoroutine = null;

            camera.transform.localPosition = state.position;
            camera.transform.localRotation = state.rotation;
            camera.fieldOfView = state.fieldOfView;

            _currentState = state;

            MoveSoundController();

            if (_onCameraReady != null)
                _onCameraReady(camera);
        }

        private void MoveSoundController()
        {
            SoundController.Move(camera.transform.position);
        }

        public CameraState GetState()
        {
            return new CameraState(camera, _currentState);
        }

        public void IgnoreLayer(string layerToIgnore)
        {
            // Clears the layer's bit, for example layer 8 removes 256 from the mask; a layer
            // already hidden stays hidden.
            camera.cullingMask &= ~(1 << LayerMask.NameToLayer(layerToIgnore));
        }

        public void UnignoreLayer(string layerToShow)
        {
            camera.cullingMask |= (1 << LayerMask.NameToLayer(layerToShow));
        }
    }
} // namespace scene
