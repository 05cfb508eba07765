namespace drataVio.models.profiles
{
    /// <summary>
    /// What a player's picture needs: image is the avatar item ids indexed by slot, joined with ",".
    /// </summary>
    public interface IUserProfile
    {
        int userID { get; }
        string name { get; }
        string image { get; }
    }
}
