using drataVio.models.profiles;

namespace drataVio.core.actions
{
	public class AddFriend : AAction<AddFriend.Result>
	{
		/// <summary>
		/// The answer's user is the other player's profile; hiding the base field keeps it away from Models.user.
		/// </summary>
		public class Result : DefaultResult
		{
			public new UserProfile user;
		}

		public AddFriend(ActionButton button, IUserProfileable user) : base(HttpMethod.Post, "addFriend", button, "userID", user.userID)
		{
		}
	}
}
