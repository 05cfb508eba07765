using UnityEngine;
using UnityEngine.UI;
using drataVio;
using drataVio.core;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The time to the group's next war; hidden when no war is planned.
    /// </summary>
    public class GroupWarCountdown : MonoBehaviour
    {
        public Text text;

        public void Refresh()
        {
            bool war = Models.group != null && Models.group.nextWar.HasValue;
            gameObject.SetActive(war);
            if (war)
                text.text = Models.i18n.Get("groupWar.countdown", "time", Utilities.FormatTime((Models.group.nextWar.Value - App.ServerNow).TotalSeconds));
        }
    }
}
