/*
 * A user counts as mine when its userID equals Models.user's. For my own user, DisplayProfile
 * shows the local model straight away. For any other user it first requests the full profile, and
 * it opens the profile window only from that request's success callback. If the request fails,
 * AAction shows the error dialog and the window stays closed. GroupText reads the user's group
 * name without any null check.
 */
using drataVio.core.actions;
using prefabs;
using prefabs.profile;

namespace drataVio.models.profiles
{
    public static class UserHelpers
    {
        public static bool IsMyUser(IUserProfile user)
        {
            return user.userID == Models.user.userID;
        }

        public static string GroupText(IUserProfileable user)
        {
            return user.group.name;
        }

        /// <summary>
        /// Opens the profile window; another player's full profile is loaded first.
        /// </summary>
        public static void DisplayProfile(IUserProfile user)
        {
            if (IsMyUser(user))
            {
                Show(Models.user);
            }
            else
            {
                new GetProfile(user.userID).Run(result => Show(result.profile));
            }
        }

        private static void Show(IUserProfileable user)
        {
            Window.Show<ProfilePagesController>("profile", p => p.ShowNewProfile(user));
        }
    }
}
