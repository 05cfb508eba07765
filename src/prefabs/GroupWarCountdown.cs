/*
 * Holds at most one TimerController registration. Each Refresh first deregisters the old timer. It
 * then shows the object, and registers a new timer, only when Models.group exists and has a
 * nextWar. With no group, or no planned war, the object ends up inactive and holds no timer.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio;
using drataVio.core;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The time to the group's next war, counting down each second; hidden when no war is planned.
    /// </summary>
    public class GroupWarCountdown : MonoBehaviour
    {
        public Text text;

        private TimerController.Timer _timer;

        public void Refresh()
        {
            if (_timer != null)
            {
                TimerController.DeregisterTimer(_timer);
                _timer = null;
            }
            bool war = Models.group != null && Models.group.nextWar.HasValue;
            gameObject.SetActive(war);
            if (!war)
                return;
            _timer = TimerController.RegisterTimer(Models.group.nextWar.Value, OnTick);
            // Draws the text immediately instead of waiting for the first tick. The seconds left
            // are nextWar minus App.ServerNow, so a war 90 seconds ahead passes 90.
            OnTick((Models.group.nextWar.Value - App.ServerNow).TotalSeconds);
        }

        private void OnTick(double left)
        {
            text.text = Models.i18n.Get("groupWar.countdown", "time", Utilities.FormatTime(left));
        }
    }
}
