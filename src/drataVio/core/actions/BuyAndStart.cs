using System;
using drataVio.models;

namespace drataVio.core.actions
{
	public static class BuyAndStart
	{
		/// <summary>
		/// The coins for the time left at coinsPerHour, rounded up; none once the time is over.
		/// </summary>
		public static int GetCoinsForTime(double seconds)
		{
			return Math.Max(0, (int)Math.Ceiling(seconds * Models.con.coinsPerHour / 3600));
		}
	}
}
