/*
 * Shows a quest's reward: an icon chosen by reward class and type, the formatted amount, and a
 * caption. The caption and a visible claim button change once the quest is completed. GetIcon is
 * static and needs no instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using drataVio.core;
using drataVio.models;

namespace prefabs {
    public class QuestReward : MonoBehaviour {
        public Image icon;
        public Text caption;
        public Text amount;
        public Button claimButton;

        /// <summary>
        /// Ranks the reward classes from 0 (virtual) to 7 (decoration).
        /// </summary>
        static Dictionary<string, int> sortOrder =
            new Dictionary<string, int>() { {
                    "virtual",
                    0
                }, {
                    "resource",
                    1
                }, {
                    "production",
                    2
                }, {
                    "booster",
                    3
                }, {
                    "units",
                    4
                }, {
                    "building",
                    5
                }, {
                    "durationItem",
                    6
                }, {
                    "decoration",
                    7
                }
        };

        /// <summary>
        /// The reward comes from the quest's constants record. Only the completed flag changes the
        /// caption and the claim button.
        /// </summary>
        public void SetData(drataVio.models.User.UserQuest quest) {
            var r = quest.GetCon().reward;

            SetCaption(quest.completed);
            SetButton(quest.completed);
            SetIcon(GetIcon(r));
            SetAmount(r.amount);
        }

        void SetCaption(bool questCompleted) {
            caption.text = questCompleted ? Models.i18n.Get("questReward.claim") : Models.i18n.Get("questReward.caption");
        }

        void SetAmount(float amount) {
            // Whole amounts get no decimals and others get one. For example, 5 becomes "5", 2.5
            // becomes "2.5", and 1500 becomes "1,500" in an English culture.
            this.amount.text = amount.ToString(amount == (int)amount ? "N0" : "N1");
        }

        /// <summary>
        /// Picks the sprite table by reward class and indexes it by the reward type. Building types
        /// found in the building constants use building icons; other building types use quest
        /// reward sprites. Decorations use a "deco_" prefix, so type "x" looks up "deco_x". Any
        /// unlisted class gets the empty sprite.
        /// </summary>
        public static Sprite GetIcon(Constants.Quest.QuestReward reward) {
            Sprite sprite = null;
            switch(reward.clazz) {
                case "resource":
                case "production":
                    sprite = scene.ResourceHolder.resourcesNamed[reward.type];
                    break;
                case "units":
                case "virtual":
                case "booster":
                    sprite = scene.ResourceHolder.questRewardsNamed[reward.type];
                    break;
                case "building":
                    if(Models.con.buildings.ContainsKey(reward.type)) {
                        sprite = scene.ResourceHolder.buildingIconsNamed[reward.type];
                    } else {
                        sprite = scene.ResourceHolder.questRewardsNamed[reward.type];
                    }
                    break;
                case "durationItem":
                    sprite = scene.ResourceHolder.durationIconsNamed[reward.type];
                    break;
                case "decoration":
                    sprite = scene.ResourceHolder.questRewardsNamed["deco_" + reward.type];
                    break;
                default:
                    sprite = scene.ResourceHolder.emptySprite;
                    break;
            }
            return sprite;
        }

        void SetIcon(Sprite sprite) {
            icon.sprite = sprite;
        }

        void SetButton(bool enabled) {
            claimButton.SetActive(enabled);
        }
    }
}
