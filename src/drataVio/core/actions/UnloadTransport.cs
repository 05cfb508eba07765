/*
 * POSTs a transport type to unloadTransport, with no button to disable.
 */
namespace drataVio.core.actions
{
	public class UnloadTransport : AAction<DefaultResult>
	{
		public UnloadTransport(string type) : base(HttpMethod.Post, "unloadTransport", null, "type", type)
		{
		}
	}
}
