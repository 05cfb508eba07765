/*
 * Prepare stores the ware type, activates the section and has the subclass Refresh it, and Disable
 * only hides it again. Three static tables map each ware type to a town building key by appending
 * the building's name to the type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace prefabs
{
    /// <summary>
    /// One part of the outposts window, shown for one ware type.
    /// </summary>
    public abstract class AOutpostSection : MonoBehaviour
    {
        // ware type -> town building key
        public static readonly Dictionary<string, string> WARETYPE_TO_DEPOT = Keys("Depot");
        public static readonly Dictionary<string, string> WARETYPE_TO_TRANSPORT = Keys("Transport");
        public static readonly Dictionary<string, string> WARETYPE_TO_SHOP = Keys("Shop");

        protected string _type;

        private static Dictionary<string, string> Keys(string building)
        {
            // Building "Depot" maps "fur" to "furDepot". Only these four types are keys, so
            // looking up "reports" or any other type throws KeyNotFoundException.
            return new[] { "fur", "gold", "wood", "cattle" }.ToDictionary(w => w, w => w + building);
        }

        public void Prepare(string type)
        {
            // The type is set and the object activated before Refresh, so the subclass redraws for
            // the new type on an active object.
            _type = type;
            gameObject.SetActive(true);
            Refresh();
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public abstract void Refresh();
    }
}
