/*
 * POSTs markAchievementsRead with no parameters and no button to disable.
 */
namespace drataVio.core.actions
{
	public class MarkAchievementsRead : AAction<DefaultResult>
	{
		public MarkAchievementsRead() : base(HttpMethod.Post, "markAchievementsRead", null)
		{
		}
	}
}
