namespace drataVio.models.profiles
{
    /// <summary>
    /// A player's profile as the server sends it; the own user has more.
    /// </summary>
    public class UserProfile : IUserProfileable
    {
        public int userID { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public Group group { get; set; }
        public int groupRank { get; set; }
        public int rank { get; set; }
        public int iteration { get; set; }
        public User.UserAchievement[] latestAchievements { get; set; }
        public string friendStatus { get; set; }
    }
}
