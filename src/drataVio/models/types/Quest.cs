/*
 * Maps questID to its definition in the shared Models.con.quests table.
 */
using drataVio.core;
using Newtonsoft.Json;

namespace drataVio.models.types
{
    public class Quest
    {
        public int questID;

        public Constants.Quest GetCon()
        {
            return Models.con.quests[questID];
        }
    }
}
