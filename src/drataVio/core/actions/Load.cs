using System;

namespace drataVio.core.actions
{
	/// <summary>
	/// Loads everything the game shows: constants, texts, the player's models and the server time.
	/// </summary>
	public class Load : AAction<Load.Result>
	{
		public class Result : DefaultResult
		{
			public DateTime serverTime;
		}

		public Load() : base(HttpMethod.Get, "load", null)
		{
		}
	}
}
