using UnityEngine;
using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The group's standing in its war; hidden when no war is planned.
    /// </summary>
    public class GroupWarStandings : MonoBehaviour
    {
        public Text text;

        public void Refresh()
        {
            bool war = Models.group != null && Models.group.nextWar.HasValue;
            gameObject.SetActive(war);
            if (war)
                text.text = Models.i18n.Get("groupWar.standing", "rank", Models.group.standing);
        }
    }
}
