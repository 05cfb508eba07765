/*
 * GETs a user's profile by userID with no button; UserHelpers.DisplayProfile opens the window with
 * the result.
 */
using drataVio.models.profiles;

namespace drataVio.core.actions
{
	public class GetProfile : AAction<GetProfile.Result>
	{
		public class Result : DefaultResult
		{
			public UserProfile profile;
		}

		public GetProfile(int userID) : base(HttpMethod.Get, "getProfile", null, "userID", userID)
		{
		}
	}
}
