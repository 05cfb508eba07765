/*
 * Keeps one cart item per avatar slot, created once in Awake in Slot.SORTED_SLOTS order. Refresh
 * passes each slot's newly chosen item to its cart item.
 */
using UnityEngine;
using System.Collections.Generic;
using drataVio.core;
using drataVio.models;
using drataVio.models.types;

namespace prefabs.profile {
    public class CartItemListController : MonoBehaviour {
        public AvatarPageController pageController;
        public CartItemController cartItemPrefab;
        /// <summary>
        /// Keyed by slot; the capacity equals the number of sorted slots.
        /// </summary>
        readonly Dictionary<Slot, CartItemController> _items = new Dictionary<Slot, CartItemController>(Slot.SORTED_SLOTS.Length);

        void Awake() {
            foreach(var slot in Slot.SORTED_SLOTS) {
                var cartItem = gameObject.AddInstance(cartItemPrefab);
                cartItem.Init(pageController);

                _items.Add(slot, cartItem);
            }
        }

        public void Refresh(Dictionary<Slot, Constants.AvatarItem> newItems) {
            foreach(var kvp in _items) {
                Constants.AvatarItem ai;
                // When newItems has no entry for a slot, ai keeps its default value and the cart
                // item receives that.
                newItems.TryGetValue(kvp.Key, out ai);

                kvp.Value.SetItem(ai);
            }
        }
    }
}
