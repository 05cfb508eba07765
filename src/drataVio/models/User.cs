using System;
using System.Collections.Generic;
using drataVio.models.profiles;

namespace drataVio.models
{
    /// <summary>
    /// The player's own user.
    /// </summary>
    public class User : UserProfile
    {
        public bool needsVerification;
        public bool hasGroup;
        public Dictionary<string, bool> settings;
        public Dictionary<int, UserAchievement> achievements;
        public int numUnreadAchievements;
        /// <summary>
        /// The owned avatar items by item id.
        /// </summary>
        public Dictionary<int, bool> avatarItems;
        public UserQuest[] quests;
        public int trackedQuestID;

        /// <summary>
        /// A player's state of one achievement: the stage reached, and the progress towards the next
        /// one; progress and required are both 0 once all stages are done.
        /// </summary>
        public class UserAchievement
        {
            public int acvID;
            public int stage;
            public int progress;
            public int required;
            public int offset;
            public DateTime? dtDone;
        }

        public class UserQuest : types.Quest
        {
            public QuestObjective[] objectives;
            public bool isNew;
            public bool completed;
            public DateTime? dtEnd;

            public bool IsTracked()
            {
                return Models.user.trackedQuestID == questID;
            }

            public class QuestObjective
            {
                public string description;
                public bool completed;
                public int required;
                public float progress;
            }
        }
    }
}
