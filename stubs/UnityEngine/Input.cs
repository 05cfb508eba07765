// Part of the engine stand-in (UnityEngine): Input touches, which the host sets.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// Unity hands back a fresh copy on each read, whereas this returns the very array the host
        /// set.
        /// </summary>
        public static Touch[] touches { get; private set; } = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static void SetTouches(params Touch[] touches) => Input.touches = touches;
    }
}
