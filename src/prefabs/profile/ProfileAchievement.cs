/*
 * Sets this object's Image to the sprite stored for the given achievement id.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio.models;

namespace prefabs.profile {
    public class ProfileAchievement : MonoBehaviour {
        public void SetData(int acvID, int stage) {
            GetComponent<Image>().sprite = scene.ResourceHolder.achievementsNamed[acvID];
        }
    }
}
