using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// Concrete type for the list of quest entries.
    /// </summary>
    public class QuestScroller : InfiniteScroller<User.UserQuest>
    {
    }
}
