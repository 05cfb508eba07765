/*
 * POSTs to logout with no parameters, disabling the given button meanwhile.
 */
namespace drataVio.core.actions
{
	public class LogoutUser : AAction<DefaultResult>
	{
		public LogoutUser(ActionButton button) : base(HttpMethod.Post, "logout", button)
		{
		}
	}
}
