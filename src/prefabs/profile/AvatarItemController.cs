/*
 * One entry of the avatar item box. Init binds the entry to its page and item, and loads the
 * item's sprite by ID. Show activates the entry and sets its owned and active markers, while Hide
 * deactivates it. A click plays the button sound and hands the item to the page's Choose.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio.models;
using scene;
using scene.audio;

namespace prefabs.profile
{
    /// <summary>
    /// One item in the item box; a click chooses it.
    /// </summary>
    public class AvatarItemController : MonoBehaviour
    {
        public Image image;
        public GameObject owned;
        public GameObject active;

        private AvatarPageController _page;

        public Constants.AvatarItem item { get; private set; }

        public void Init(AvatarPageController page, Constants.AvatarItem item)
        {
            _page = page;
            this.item = item;
            // Loads avatarItems/<id> from Resources each time Init runs; nothing is cached.
            image.sprite = ResourceHolder.avatarItemsNamed[item.id];
        }

        public void Show(bool isOwned, bool isActive)
        {
            gameObject.SetActive(true);
            owned.SetActive(isOwned);
            active.SetActive(isActive);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Init must have run first, since _page is unset before it.
        /// </summary>
        public void OnClick()
        {
            Sound.BUTTON.Play();
            _page.Choose(item);
        }
    }
}
