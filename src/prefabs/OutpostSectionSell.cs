using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The town's stock of the ware against its maximum.
    /// </summary>
    public class OutpostSectionSell : AOutpostSection
    {
        public Text stock;

        public override void Refresh()
        {
            stock.text = Models.i18n.Get(_type) + ": " + Models.town.wares[_type].ToString("N0") + " / " + Models.town.maxWares[_type].ToString("N0");
        }
    }
}
