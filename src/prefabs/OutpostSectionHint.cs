using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The hint for a ware whose outpost is not assigned yet.
    /// </summary>
    public class OutpostSectionHint : AOutpostSection
    {
        public Text hint;

        public override void Refresh()
        {
            hint.text = Models.i18n.Get("outpost.locked", "ware", Models.i18n.Get(_type));
        }
    }
}
