/*
 * Lists avatar items from a pool of controllers. Init rebuilds the list of configured non-avatar
 * items that are buyable or already owned, sorted by sex, slot and slot id. Refresh then hides
 * items of the other sex and marks each shown item as owned or active. Init must run before
 * Refresh, because Init creates the pool.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using drataVio.models;
using drataVio.models.types;
using drataVio.core;

namespace prefabs.profile {
    public class ItemBoxController : MonoBehaviour {
        public AvatarPageController pageController;
        public AvatarItemController avatarItemPrefab;
        public GameObject avatarItemContainer;

        GOPool<AvatarItemController> _itemPool;


        public void Init() {
            // The pool is created on the first Init and reused on later calls.
            if(_itemPool == null) {
                _itemPool = GOPool.Create(avatarItemPrefab);
            }
            var itemList =
                from i in Models.con.avatarItems.Values
                where i.slot != Slot.avatar
                where i.IsBuyable() || Models.user.avatarItems.ContainsKey(i.id)
                orderby i.sex, i.slot, i.slotID
                select i;

            // Mark and Trim bracket this pass's AddTo calls, one controller per listed item.
            _itemPool.Mark();
            foreach(var ai in itemList) {
                _itemPool.AddTo(avatarItemContainer).Init(pageController, ai);
            }
            _itemPool.Trim();
        }

        public void Refresh(Dictionary<Slot, Constants.AvatarItem> actives) {
            // actives must contain Slot.avatar, or the dictionary indexer throws
            // KeyNotFoundException.
            var avatarSex = actives[Slot.avatar].sex;
	
            foreach(var aic in _itemPool) {
                var ai = aic.item;
                // Items with sex "none" are shown for either avatar sex.
                if(ai.sex != "none" && ai.sex != avatarSex) {
                    aic.Hide();
                    continue;
                }

                var owned = Models.user.avatarItems.ContainsKey(ai.id);

                Constants.AvatarItem active;
                // An item is active only when the item selected for its slot has the same id.
                var isActive = actives.TryGetValue(ai.slot, out active) && active.id == ai.id;

                aic.Show(owned, isActive);
            }
        }
    }
}
