/*
 * Displays one medal, showing the localized region name and map image for its id, dimmed to 25%
 * opacity while locked.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio.models;

namespace prefabs.profile {
    public class Medal : MonoBehaviour {
        public Image image;
        public Text title;

        public int medalID { get; private set; }

        public void SetData(int medalID) {
            this.medalID = medalID;


            title.text = Models.i18n.Get("map.region." + medalID);
            image.sprite = scene.ResourceHolder.mapImagesNamed[medalID];
        }

        public void Unlocked(bool unlocked) {
            // Expects a CanvasGroup on the same GameObject.
            GetComponent<CanvasGroup>().alpha = unlocked ? 1f : 0.25f;
        }
    }
}
