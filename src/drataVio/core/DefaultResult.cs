using drataVio.models;

namespace drataVio.core
{
	/// <summary>
	/// The models a server answer may carry, and the error text of a failed action.
	/// </summary>
	public class DefaultResult
	{
		public User user;
		public Town town;
		public Map map;
		public Group group;
		public Constants con;
		public I18n i18n;
		public string error;
	}
}
