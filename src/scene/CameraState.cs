/*
 * Holds an immutable camera pose plus the speed used to animate away from it and a lock flag. The
 * copying constructor takes the pose from a live camera but carries speed and lock over from
 * another state, which must not be null.
 */
using drataVio.core;
using UnityEngine;

namespace scene
{
    public sealed class CameraState
    {
        public readonly Vector3 position;
        public readonly Quaternion rotation;
        public readonly float fieldOfView, animationSpeed;
        public readonly bool locked;

        public CameraState(Camera camera, CameraState cameraState)
        {
            position = camera.transform.localPosition;
            rotation = camera.transform.localRotation;
            fieldOfView = camera.fieldOfView;
            animationSpeed = cameraState.animationSpeed;
            locked = cameraState.locked;
        }

        /// <summary>
        /// States built without an explicit flag are locked.
        /// </summary>
        public CameraState(Vector3 position, Quaternion rotation, float fieldOfView, float animationSpeed, bool locked = true)
        {
            this.position = position;
            this.rotation = rotation;
            this.fieldOfView = fieldOfView;
            this.animationSpeed = animationSpeed;
            this.locked = locked;
        }

        public override string ToString()
        {
            return "" + position + " / " + rotation + " / " + fieldOfView;
        }
    }
} // namespace scene
