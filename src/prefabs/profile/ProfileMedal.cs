/*
 * Shows the map image for one medal id in the profile's row of recent medals.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio.models;

namespace prefabs.profile {
    public class ProfileMedal : MonoBehaviour {
        public Image image;

        public void SetData(int medalID) {
            image.sprite = scene.ResourceHolder.mapImagesNamed[medalID];
        }
    }
}
