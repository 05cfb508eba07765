/*
 * POSTs questID to claimQuestReward while the button is disabled; the answer adds a reward field
 * to DefaultResult.
 */
using drataVio.models;

namespace drataVio.core.actions
{
	public class ClaimQuestReward : AAction<ClaimQuestReward.Result>
	{
		public class Result : DefaultResult
		{
			public Constants.Quest.QuestReward reward;
		}

		public ClaimQuestReward(ActionButton button, int questID) : base(HttpMethod.Post, "claimQuestReward", button, "questID", questID)
		{
		}
	}
}
