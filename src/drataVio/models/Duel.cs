using System.Linq;
using drataVio.models.profiles;

namespace drataVio.models
{
    /// <summary>
    /// The player's PvP duel: the opponent and the battles fought.
    /// </summary>
    public class Duel
    {
        public UserProfile opponent;
        public Battle[] battles;

        public class Battle
        {
            public int battleID;
            public bool active;
        }

        public bool IsBattleActive()
        {
            return battles.Any(b => b.active);
        }

        public Battle GetActiveBattle()
        {
            return battles.First(b => b.active);
        }
    }
}
