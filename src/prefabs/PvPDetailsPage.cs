using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The PvP window: who the player duels against.
    /// </summary>
    public class PvPDetailsPage : FullscreenWindow
    {
        public Text opponentName;

        public void UpdateData(Duel duel)
        {
            opponentName.text = duel.opponent.name;
        }
    }
}
