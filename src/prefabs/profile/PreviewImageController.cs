/*
 * Draws an avatar preview from a slot-to-item map. It builds an id array indexed by slot and
 * chooses male or female positions from the avatar item's sex. It places and fills the horse image
 * itself, then lets the base class place and fill the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using scene;
using drataVio.models;
using drataVio.models.types;

namespace prefabs.profile {
    public class PreviewImageController : AbstractAvatarImage {
        public Image horse;

        public void SetData(Dictionary<Slot, Constants.AvatarItem> actives) {
            Constants.AvatarItem ai;
            // The array is indexed by slot values, for example aids[Slot.avatar], so the entry
            // order must follow the slot numbering. Slots with no entry, and the fixed positions,
            // hold 0.
            var aids = new int[] {
                0,
                actives.TryGetValue(Slot.horse, out ai) ? ai.id : 0,
                actives.TryGetValue(Slot.avatar, out ai) ? ai.id : 0,
                actives.TryGetValue(Slot.clothes, out ai) ? ai.id : 0,
                actives.TryGetValue(Slot.head, out ai) ? ai.id : 0,
                actives.TryGetValue(Slot.beard, out ai) ? ai.id : 0,
                actives.TryGetValue(Slot.badge, out ai) ? ai.id : 0,
                0,
                0
            };

            // With no avatar selected, id 0 is looked up in the avatar item constants.
            var avi = Models.con.avatarItems[aids[Slot.avatar]];

            // Any sex other than "male" uses the female positions.
            var positions = (avi.sex == "male") ? AvatarItemPositions.male : AvatarItemPositions.female;
            horse.rectTransform.anchoredPosition = positions.horse;
            SetImage(ResourceHolder.avatarItemsNamed, horse, aids[Slot.horse]);

            SetAllPositions(positions);
            SetAllImages(aids);
        }
    }
}
