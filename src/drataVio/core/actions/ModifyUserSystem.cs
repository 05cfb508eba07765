/*
 * POSTs a name and value pair to modifyUserSystem, with no button involved.
 */
namespace drataVio.core.actions
{
	public class ModifyUserSystem : AAction<DefaultResult>
	{
		public ModifyUserSystem(string name, string value) : base(HttpMethod.Post, "modifyUserSystem", null, "name", name, "value", value)
		{
		}
	}
}
