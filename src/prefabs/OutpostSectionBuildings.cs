using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The levels of the ware's depot, transport and shop against their highest level.
    /// </summary>
    public class OutpostSectionBuildings : AOutpostSection
    {
        public Text depot;
        public Text transport;
        public Text shop;

        public override void Refresh()
        {
            Show(depot, WARETYPE_TO_DEPOT[_type]);
            Show(transport, WARETYPE_TO_TRANSPORT[_type]);
            Show(shop, WARETYPE_TO_SHOP[_type]);
        }

        private static void Show(Text text, string key)
        {
            Town.Building building = Models.town.buildings[key];
            text.text = building.GetName() + ": " + building.level + " / " + Models.con.buildings[key];
        }
    }
}
