/*
 * GETs getDuelOpponent with no parameters while the button is disabled; the answer carries one
 * Duel.
 */
using drataVio.models;

namespace drataVio.core.actions
{
	public class GetDuelOpponent : AAction<GetDuelOpponent.Result>
	{
		public class Result : DefaultResult
		{
			public Duel duel;
		}

		public GetDuelOpponent(ActionButton button) : base(HttpMethod.Get, "getDuelOpponent", button)
		{
		}
	}
}
