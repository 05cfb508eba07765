using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using drataVio.models;
using drataVio.models.types;

namespace prefabs.profile
{
    /// <summary>
    /// The avatar builder: the items to choose from, the cart of chosen items not owned yet, and
    /// a preview of the chosen avatar.
    /// </summary>
    public class AvatarPageController : AProfilePage
    {
        public ItemBoxController itemBox;
        public CartItemListController cart;
        public PreviewImageController preview;
        public ProfilePagesController _parent;

        private Dictionary<Slot, Constants.AvatarItem> _actives;

        /// <summary>
        /// Starts again from the items the user wears.
        /// </summary>
        public override void RefreshUser()
        {
            itemBox.Init();
            _actives = AbstractAvatarImage.parseAvatarString(_parent.user.image)
                .Where(id => id != 0)
                .Select(id => Models.con.avatarItems[id])
                .ToDictionary(ai => ai.slot);
            Refresh();
        }

        /// <summary>
        /// Chosen again, an item is taken off, unless its slot must always hold one.
        /// </summary>
        public void Choose(Constants.AvatarItem item)
        {
            Constants.AvatarItem active;
            if (!_actives.TryGetValue(item.slot, out active) || active != item)
            {
                _actives[item.slot] = item;
            }
            else if (!item.slot.nonRemovable)
            {
                _actives.Remove(item.slot);
            }
            Refresh();
        }

        private void Refresh()
        {
            itemBox.Refresh(_actives);
            cart.Refresh(_actives.Where(a => !Models.user.avatarItems.ContainsKey(a.Value.id)).ToDictionary(a => a.Key, a => a.Value));
            preview.SetData(_actives);
        }
    }
}
