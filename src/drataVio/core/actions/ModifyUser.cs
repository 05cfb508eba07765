/*
 * POSTs one field name and its new value to modifyUser, disabling the button meanwhile.
 */
namespace drataVio.core.actions
{
	public class ModifyUser : AAction<DefaultResult>
	{
		public ModifyUser(ActionButton button, string field, string value) : base(HttpMethod.Post, "modifyUser", button, "field", field, "value", value)
		{
		}
	}
}
