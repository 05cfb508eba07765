/*
 * Renders one user quest as an entry in an infinite scroller. SetData stores the quest and its
 * constants record, then RefreshView redraws every part of the entry from those two values. Daily
 * quests register a TimerController timer that keeps rewriting the countdown text. That timer is
 * deregistered whenever the entry is rebound or disabled. The track and claim clicks each start a
 * server action bound to their own button, and each click is ignored while the other action's
 * button is busy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.types;

namespace prefabs {
    public class QuestEntry : InfiniteScroller<User.UserQuest>.Entry {
        public Image bg;
        public Image icon;
        public Image newMarker;
        public Text title;
        public QuestObjective[] objectives;
        public Slider progress;
        public Text progressText;
        public Text countdown;
        public QuestReward reward;
        public QuestRewardPopup rewardPopup;
        public Button trackingButton;
        User.UserQuest _quest;
        Constants.Quest _questCon;
        /// <summary>
        /// The live countdown timer; null whenever no daily countdown is registered for the current
        /// quest.
        /// </summary>
        TimerController.Timer _timer;

        /// <summary>
        /// Background tints: translucent black for an ordinary quest, translucent green for the
        /// tracked quest.
        /// </summary>
        static readonly Color _normalBg = new Color32(0, 0, 0, 96);
        static readonly Color _trackedBg = new Color32(0, 170, 61, 32);

        /// <summary>
        /// Stops countdown ticks from reaching an entry that is disabled, for example when the
        /// scroller recycles it.
        /// </summary>
        void OnDisable() {
            if(_timer != null) {
                TimerController.DeregisterTimer(_timer);
                _timer = null;
            }
        }

        /// <summary>
        /// _questCon must be set before RefreshView, because most of the refresh steps read the
        /// constants record.
        /// </summary>
        public override void SetData(User.UserQuest data) {
            _quest = data;
            _questCon = _quest.GetCon();
            RefreshView();
        }

        void RefreshView() {
            RefreshBg();
            RefreshIcon();
            RefreshTitle();
            RefreshCountdown();
            RefreshObjectives();
            RefreshProgress();
            RefreshReward();
        }

        void RefreshBg() {
            bg.color = _quest.IsTracked() ? _trackedBg : _normalBg;
        }

        void RefreshIcon() {
            icon.sprite = _questCon.GetIcon();
            newMarker.SetActive(_quest.isNew);
        }

        void RefreshTitle() {
            // Daily quests get the localized daily label prefixed to the title, in brackets, grey
            // and italic.
            var t = "";
            if(_questCon.isDaily) {
                t += ("[" + Models.i18n.Get("dailyQuest") + "] ").Color("#CCCCCC").Italic();
            }
            title.text = t + _questCon.GetTitle();
        }

        /// <summary>
        /// Fills the first min(slots, objectives) slots and hides the rest. For example, 3 slots
        /// and 2 objectives fill slots 0 and 1 and hide slot 2. Objectives beyond the slot count
        /// are not shown.
        /// </summary>
        void RefreshObjectives() {
            int i = 0;
            for(var q = System.Math.Min(objectives.Length, _quest.objectives.Length); i < q; i++) {
                objectives[i].SetData(_quest.objectives[i]);
            }
            for(; i < objectives.Length; i++) {
                objectives[i].Hide();
            }
        }

        void RefreshReward() {
            reward.SetData(_quest);
        }

        void RefreshCountdown() {
            countdown.SetActive(_questCon.isDaily);
            // Any previous timer is dropped first, even for non-daily quests, so a rebound entry
            // never keeps counting down the old quest.
            if(_timer != null) {
                TimerController.DeregisterTimer(_timer);
                _timer = null;
            }
            if(!_questCon.isDaily) return;
            // Daily quests need dtEnd to be set.
            var end = _quest.dtEnd.Value;
            _timer = TimerController.RegisterTimer(end, OnCountdownTick);
            // Ticks once right away so the text is correct before the first timer callback
            // arrives.
            OnCountdownTick((end - drataVio.App.ServerNow).TotalSeconds);
        }

        void OnCountdownTick(double remaining) {
            // Formats the remaining seconds, bold and green, into the "remaining" placeholder of
            // the localized template.
            countdown.text = Models.i18n.Get("dailyRemaining",
                "remaining", Utilities.FormatTime(remaining).Color("#00AA3D").Bold());
        }

        void RefreshProgress() {
            // The bar appears only for a quest with exactly one objective that needs more than 1.
            // For example, progress 12.5 of 1500 reads "12.5/1,500" in an English culture.
            // Progress shows up to two decimals; the requirement shows none.
            var objectiveProgress = _quest.objectives.Length == 1 && _quest.objectives[0].required > 1;
            progress.SetActive(objectiveProgress);
            if(objectiveProgress) {
                var o = _quest.objectives[0];
                progress.maxValue = o.required;
                progress.value = o.progress;
                progressText.text = o.progress.ToString("#,0.##") + "/" + o.required.ToString("N0");
            }
        }

        public void OnTrackQuestClick() {
            // Ignored while the claim button is visible but not interactable.
            if(reward.claimButton.gameObject.activeSelf &&
                !reward.claimButton.interactable) return;
            new TrackQuest(new ActionButton(trackingButton), _quest.questID).Run();
        }

        public void OnClaimRewardClick() {
            // Ignored while the tracking button is not interactable. On success, the popup shows
            // the reward returned by the server.
            if(!trackingButton.interactable) return;
            new ClaimQuestReward(new ActionButton(reward.claimButton), _quest.questID)
				.Run(result => {
                    rewardPopup.Show(result.reward);
                });
        }
    }
}
