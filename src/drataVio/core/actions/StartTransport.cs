/*
 * POSTs a transport type to startTransport, disabling the given button meanwhile.
 */
namespace drataVio.core.actions
{
	public class StartTransport : AAction<DefaultResult>
	{
		public StartTransport(ActionButton button, string type) : base(HttpMethod.Post, "startTransport", button, "type", type)
		{
		}
	}
}
