/*
 * Profile page listing the user-class achievements with three summary bars. RefreshUser, called by
 * the parent controller, rebuilds the sorted list and then the totals. On enable, when the shown
 * profile is the player's own and unread achievements exist, it sends a request to mark them read.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using drataVio;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.profiles;
using scene.audio;

namespace prefabs.profile
{
    public class AchievementsPageController : AProfilePage
    {
        public AchievementScroller acvScroller;

        public Slider progressAcv;
        public Text progressAcvText;
        public Slider progressStages;
        public Text progressStagesText;
        public Slider progressScore;
        public Text progressScoreText;

        public ProfilePagesController _parent;

        /// <summary>
        /// Holds a running value and total, writes them to a slider, and formats them as "value /
        /// total".
        /// </summary>
        private struct AcvProgress
        {
            public int value;
            public int total;

            public void SetProgress(Slider slider)
            {
                slider.maxValue = total;
                slider.value = value;
            }

            public string GetProgressString()
            {
                return value.ToString("N0") + " / " + total.ToString("N0");
            }
        }

        private void OnEnable()
        {
            // Reads _parent.user, so the parent must have set a user before this page is enabled.
            if (UserHelpers.IsMyUser(_parent.user) && Models.user.numUnreadAchievements > 0) new MarkAchievementsRead().Run();
        }


        public override void RefreshUser()
        {
            Init();
            RefreshProgressSummary();
        }

        public void OnBackButtonClick()
        {
            Sound.BUTTON.Play();
            _parent.ShowProfile();
        }

        private void Init()
        {
            // Finished achievements sort first, newest completion first. Next come started ones
            // without a completion time (key 0), then ones with no record (key -1); ties are
            // ordered by acvID.
            acvScroller.SetData(AchievementScroller.ToRows(Models.con.achievements.Values
                .Where(v => v.clazz == "user")      // Exclude non-user achievements
                .OrderByDescending(v =>     // Order by dtDone
                {
                    User.UserAchievement userAcv;
                    return Models.user.achievements.TryGetValue(v.acvID, out userAcv) ? (userAcv.dtDone.HasValue ? userAcv.dtDone.Value.Ticks : 0) : -1;
                })
                .ThenBy(v => v.acvID)       // Order by acvID
                .ToArray()), false);        // Convert to Row[]
        }

        private void RefreshProgressSummary()
        {
            AcvProgress acvProgress = new AcvProgress();
            AcvProgress stagesProgress = new AcvProgress();
            AcvProgress scoreProgress = new AcvProgress();

            // Totals cover every user achievement: one count each, all its stages, and the score
            // at its last stage index. The user's values add finished ones, reached stage indices
            // and the score at the reached stage; for example, stage 1 of a three-stage
            // achievement adds 1 of 3.
            foreach (var acv in Models.con.achievements.Values.Where(v => v.clazz == "user"))
            {
                // ACHIEVEMENT
                acvProgress.total += 1;

                // Stages
                stagesProgress.total += acv.stages.Length;

                // Score
                scoreProgress.total += acv.GetScore(acv.stages.Length - 1);

                User.UserAchievement userAcv;
                if (Models.user.achievements.TryGetValue(acv.acvID, out userAcv))
                {
                    if (userAcv.dtDone.HasValue) acvProgress.value += 1;
                    stagesProgress.value += userAcv.stage;  // Number of stages the user has unlocked
                                                            //  == Index of achievement the user has unlocked (first = index 0)
                    scoreProgress.value += acv.GetScore(userAcv.stage);
                }
            }

            acvProgress.SetProgress(progressAcv);
            progressAcvText.text = Models.i18n.Get("acvAchievements") + ": " + acvProgress.GetProgressString();

            stagesProgress.SetProgress(progressStages);
            progressStagesText.text = Models.i18n.Get("acvStages") + ": " + stagesProgress.GetProgressString();

            scoreProgress.SetProgress(progressScore);
            progressScoreText.text = Models.i18n.Get("acvScore") + ": " + scoreProgress.GetProgressString();
        }

    }
}
