using System;

namespace drataVio.core.actions
{
	public class GetTransports : AAction<GetTransports.Result>
	{
		public class Result : DefaultResult
		{
			public TransportEntry[] transports;
		}

		/// <summary>
		/// One report of the history: what happened to a transport of which ware, and when.
		/// </summary>
		public class TransportEntry
		{
			public string result;
			public string wareType;
			public int amount;
			public DateTime dt;
		}

		public GetTransports() : base(HttpMethod.Get, "getTransports", null)
		{
		}
	}
}
