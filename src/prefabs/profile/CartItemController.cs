using UnityEngine;
using UnityEngine.UI;
using drataVio.models;
using scene;
using scene.audio;

namespace prefabs.profile
{
    /// <summary>
    /// One row of the cart: a chosen item that is not owned, with its price; hidden when empty.
    /// </summary>
    public class CartItemController : MonoBehaviour
    {
        public Image image;
        public Text price;

        private AvatarPageController _page;
        private Constants.AvatarItem _item;

        public void Init(AvatarPageController page)
        {
            _page = page;
        }

        public void SetItem(Constants.AvatarItem item)
        {
            _item = item;
            gameObject.SetActive(item != null);
            if (item != null)
            {
                image.sprite = ResourceHolder.avatarItemsNamed[item.id];
                price.text = item.price.ToString("N0");
            }
        }

        /// <summary>
        /// Takes the item out of the cart, as choosing it again in the item box does.
        /// </summary>
        public void OnClick()
        {
            Sound.BUTTON.Play();
            _page.Choose(_item);
        }
    }
}
