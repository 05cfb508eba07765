using drataVio.core;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The player's quests, shown again on each change of the user while the page is shown.
    /// </summary>
    public class QuestsPageController : FullscreenWindow
    {
        public QuestScroller scroller;

        private void OnEnable()
        {
            ChangeEventSource<User>.Changed += Refresh;
        }

        private void OnDisable()
        {
            ChangeEventSource<User>.Changed -= Refresh;
        }

        private void Refresh()
        {
            scroller.SetData(Models.user.quests, false);
        }
    }
}
