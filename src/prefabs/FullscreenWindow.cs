using UnityEngine;
using scene.audio;

namespace prefabs
{
    /// <summary>
    /// A window over the whole screen; Window and Fullscreen find it by its object's name.
    /// </summary>
    public class FullscreenWindow : MonoBehaviour
    {
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void OnCloseClick()
        {
            Sound.BUTTON.Play();
            Hide();
        }
    }
}
