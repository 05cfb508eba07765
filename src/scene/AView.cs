using UnityEngine;

namespace scene
{
    /// <summary>
    /// A part of the scene with its own camera; GameController inits each view once.
    /// </summary>
    public abstract class AView : MonoBehaviour, IView
    {
        public void Init()
        {
            DoInit();
        }

        protected abstract void DoInit();

        public abstract ACameraController GetCamera();

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
