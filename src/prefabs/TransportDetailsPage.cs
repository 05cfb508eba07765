using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The road of an outpost and who blocks it.
    /// </summary>
    public class TransportDetailsPage : FullscreenWindow
    {
        public Text title;
        public Text blockedBy;

        public void SetData(Map.TransportSector sector)
        {
            title.text = sector.name;
            blockedBy.text = Models.i18n.Get("transport.blockedBy", "name", sector.blockedBy);
        }
    }
}
