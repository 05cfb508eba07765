/*
 * GETs getBattleInfo with battleID in the query and no button; the answer names attacker,
 * defender, the won flag and units.
 */
namespace drataVio.core.actions
{
	public class GetBattleInfo : AAction<GetBattleInfo.Result>
	{
		public class Result : DefaultResult
		{
			public int battleID;
			public string attacker;
			public string defender;
			public bool won;
			public int units;
		}

		public GetBattleInfo(int battleID) : base(HttpMethod.Get, "getBattleInfo", null, "battleID", battleID)
		{
		}
	}
}
