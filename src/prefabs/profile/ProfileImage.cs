/*
 * Draws a profile's avatar from its image string. The string is parsed into ids indexed by slot,
 * and male or female positions are chosen from the avatar item's sex. The horse is placed here,
 * and the base class places and draws the other parts.
 */
using UnityEngine;
using UnityEngine.UI;
using scene;
using drataVio.core;
using drataVio.models;
using drataVio.models.profiles;
using drataVio.models.types;

namespace prefabs.profile {
    public class ProfileImage : AbstractAvatarImage {
        public Image horse;

        public void SetData(IUserProfile profile) {
            var aids = parseAvatarString(profile.image);

            // The parsed avatar id must exist in the avatar item constants.
            var avi = Models.con.avatarItems[aids[Slot.avatar]];

            var positions = (avi.sex == "male") ? AvatarItemPositions.male : AvatarItemPositions.female;
            horse.rectTransform.anchoredPosition = positions.horse;
            SetImage(ResourceHolder.avatarItemsNamed, horse, aids[Slot.horse]);

            SetAllPositions(positions);
            SetAllImages(aids);
        }
    }
}
