using System.Linq;
using drataVio.models;

namespace drataVio.core.actions
{
	/// <summary>
	/// Buys the rest of a moving transport's trip; the server knows it by its ware type.
	/// </summary>
	public class FinishTransport : AAction<DefaultResult>
	{
		public FinishTransport(ActionButton button, Map.Transport transport, int coins) : base(HttpMethod.Post, "finishTransport", button, "type", Models.map.transports.First(t => t.Value == transport).Key, "coins", coins)
		{
		}
	}
}
