/*
 * POSTs a quest ID to trackQuest, disabling the given button meanwhile.
 */
namespace drataVio.core.actions
{
	public class TrackQuest : AAction<DefaultResult>
	{
		public TrackQuest(ActionButton button, int questID) : base(HttpMethod.Post, "trackQuest", button, "questID", questID)
		{
		}
	}
}
