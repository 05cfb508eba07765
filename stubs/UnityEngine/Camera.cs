// Part of the engine stand-in (UnityEngine): Camera as a perspective projection through its transform.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int cullingMask = -1;

        public float aspect => Screen.width / (float)Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var dir = new Vector3((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}
