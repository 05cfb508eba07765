using System;
using UnityEngine;
using UnityEngine.UI;
using scene;
using drataVio.models.types;

namespace prefabs.profile
{
    /// <summary>
    /// An avatar drawn from its items, one image per slot; the horse is drawn by the subclasses.
    /// </summary>
    public abstract class AbstractAvatarImage : MonoBehaviour
    {
        public Image avatar;
        public Image clothes;
        public Image head;
        public Image beard;
        public Image badge;

        /// <summary>
        /// "0,101,1,201,301,0,0,0,0" gives the item ids indexed by (int)Slot.
        /// </summary>
        public static int[] parseAvatarString(string image)
        {
            return Array.ConvertAll(image.Split(','), int.Parse);
        }

        /// <summary>
        /// Id 0 is an empty slot.
        /// </summary>
        protected void SetImage(ResourceHolder.Lookup<int> lookup, Image image, int id)
        {
            image.sprite = id == 0 ? ResourceHolder.emptySprite : lookup[id];
        }

        protected void SetAllPositions(AvatarItemPositions positions)
        {
            avatar.rectTransform.anchoredPosition = positions.avatar;
            clothes.rectTransform.anchoredPosition = positions.clothes;
            head.rectTransform.anchoredPosition = positions.head;
            beard.rectTransform.anchoredPosition = positions.beard;
            badge.rectTransform.anchoredPosition = positions.badge;
        }

        protected void SetAllImages(int[] ids)
        {
            SetImage(ResourceHolder.avatarItemsNamed, avatar, ids[Slot.avatar]);
            SetImage(ResourceHolder.avatarItemsNamed, clothes, ids[Slot.clothes]);
            SetImage(ResourceHolder.avatarItemsNamed, head, ids[Slot.head]);
            SetImage(ResourceHolder.avatarItemsNamed, beard, ids[Slot.beard]);
            SetImage(ResourceHolder.avatarItemsNamed, badge, ids[Slot.badge]);
        }
    }
}
