/*
 * POSTs a message and its type to the user with that ID, disabling the button meanwhile.
 */
namespace drataVio.core.actions
{
	public class SendMessage : AAction<DefaultResult>
	{
		public SendMessage(ActionButton button, int userID, string message, string type) : base(HttpMethod.Post, "sendMessage", button, "userID", userID, "message", message, "type", type)
		{
		}
	}
}
