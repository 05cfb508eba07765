/*
 * POSTs the user's ID to removeFriend and reads the answer as AddFriend.Result.
 */
using drataVio.models.profiles;

namespace drataVio.core.actions
{
	public class RemoveFriend : AAction<AddFriend.Result>
	{
		public RemoveFriend(ActionButton button, IUserProfileable user) : base(HttpMethod.Post, "removeFriend", button, "userID", user.userID)
		{
		}
	}
}
