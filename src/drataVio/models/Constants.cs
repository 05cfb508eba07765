using System;
using System.Collections.Generic;
using UnityEngine;
using drataVio.models.types;
using scene;

namespace drataVio.models
{
    /// <summary>
    /// The game's fixed data, sent once with the load.
    /// </summary>
    public class Constants
    {
        public Dictionary<int, Quest> quests;
        public Dictionary<int, Achievement> achievements;
        public Dictionary<int, AvatarItem> avatarItems;
        public Dictionary<int, Outpost> outposts;
        /// <summary>
        /// The coin price of one unit, by ware type.
        /// </summary>
        public Dictionary<string, int> tradeWares;
        /// <summary>
        /// The highest level, by building key.
        /// </summary>
        public Dictionary<string, int> buildings;
        /// <summary>
        /// What an hour of waiting costs when it is bought.
        /// </summary>
        public double coinsPerHour;

        public Sprite GetRankSprite(int rank)
        {
            return ResourceHolder.ranksNamed[rank];
        }

        public class Outpost
        {
            public string name;
            /// <summary>
            /// Seconds a transport takes from the outpost to the town.
            /// </summary>
            public double duration;
        }

        public class Quest
        {
            public int questID;
            public bool isDaily;
            public QuestReward reward;

            public Sprite GetIcon()
            {
                return ResourceHolder.questsNamed[questID];
            }

            public string GetTitle()
            {
                return Models.i18n.Get("quest." + questID + ".title");
            }

            public class QuestReward
            {
                public string clazz;
                public string type;
                public float amount;
            }
        }

        public class AvatarItem
        {
            public int id;
            public string sex;
            public Slot slot;
            public int slotID;
            public int price;

            public bool IsBuyable()
            {
                return price > 0;
            }
        }

        /// <summary>
        /// An achievement with its stages: the target of each stage, and the coins and the score it
        /// gives. A stage beyond the last reads as the last.
        /// </summary>
        public class Achievement
        {
            public int acvID;
            public string clazz;
            public int[] stages;
            public int[] rewards;
            public int[] scores;

            public string GetTitle()
            {
                return Models.i18n.Get("achievement." + acvID + ".title");
            }

            public Sprite GetIcon()
            {
                return ResourceHolder.achievementsNamed[acvID];
            }

            public string GetDescription(int stage)
            {
                return Models.i18n.Get("achievement." + acvID + ".description", "num", stages[Last(stage)].ToString("N0"));
            }

            public string GetScoreText(int stage)
            {
                return Models.i18n.Get("achievement.score", "score", GetScore(stage).ToString("N0"));
            }

            public int GetReward(int stage)
            {
                return rewards[Last(stage)];
            }

            public int GetScore(int stage)
            {
                return scores[Last(stage)];
            }

            private int Last(int stage)
            {
                return Math.Min(stage, stages.Length - 1);
            }
        }
    }
}
