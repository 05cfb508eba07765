namespace drataVio.models.profiles
{
    /// <summary>
    /// What the profile pages show of a player, the own user or another one.
    /// </summary>
    public interface IUserProfileable : IUserProfile
    {
        Group group { get; }
        int groupRank { get; }
        int rank { get; }
        int iteration { get; }
        User.UserAchievement[] latestAchievements { get; }
        string friendStatus { get; }
    }
}
