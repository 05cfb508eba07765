/*
 * Fills a UI row with a user's logo, name and group label, activating the row on each fill; Hide
 * deactivates it.
 */
using drataVio.models;
using drataVio.models.profiles;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs {
    public class NewsHofEntry : MonoBehaviour {
        public Logo logo;
        public Text nick, group;

        public void SetData(UserProfile user)
        {
            gameObject.SetActive(true);
            logo.SetData(user, true);
            nick.text = user.name;
            // No group gives an empty label; otherwise rank 2 reads the translation key
            // group.rank.2.
            group.text = user.group == null
                    ? string.Empty
                    : user.group.name + " - " + Models.i18n.Get("group.rank." + user.groupRank);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
