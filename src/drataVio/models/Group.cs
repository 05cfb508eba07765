using System;

namespace drataVio.models
{
    /// <summary>
    /// A group (the player's own, or the one shown in a profile).
    /// </summary>
    public class Group
    {
        public string name;
        public string logo;
        /// <summary>
        /// Start of the group's next war; null when none is planned.
        /// </summary>
        public DateTime? nextWar;
        public int standing;
    }
}
