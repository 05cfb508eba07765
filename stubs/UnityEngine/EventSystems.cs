// Part of the engine stand-in (UnityEngine.EventSystems): UIBehaviour and the pointer test the host answers.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnRectTransformDimensionsChange()
        {
        }
    }

    public class EventSystem
    {
        public static bool pointerOverUI;

        public static EventSystem current { get; } = new();

        public bool IsPointerOverGameObject(int pointerId = -1) => pointerOverUI;
    }
}
