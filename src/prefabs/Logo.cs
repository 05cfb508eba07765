using UnityEngine;
using UnityEngine.UI;
using drataVio.models;
using drataVio.models.profiles;
using scene;

namespace prefabs
{
    /// <summary>
    /// A group's logo, or that of a player's group.
    /// </summary>
    public class Logo : MonoBehaviour
    {
        public Image image;

        /// <summary>
        /// Without a group the logo is blank when emptyWithoutGroup, else hidden.
        /// </summary>
        public void SetData(IUserProfileable user, bool emptyWithoutGroup)
        {
            gameObject.SetActive(user.group != null || emptyWithoutGroup);
            image.sprite = user.group == null ? ResourceHolder.emptySprite : ResourceHolder.logosNamed[user.group.logo];
        }

        public void SetData(Group group)
        {
            image.sprite = ResourceHolder.logosNamed[group.logo];
        }
    }
}
