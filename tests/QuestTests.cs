/*
 * Checks the quest window's entries: how a tracked quest and a completed daily quest are drawn,
 * and how the track and claim buttons work with the server. The constructor shows the window,
 * Entry reads the entry at a child index of the scroller, and the two background colours tell the
 * tracked entry from the others. Button effects land only after the server answers, so those
 * checks wait with RunUntil.
 */
using drataVio.models;
using prefabs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestTests : SceneTest
    {
        private static readonly Color trackedBg = new Color32(0, 170, 61, 32);
        private static readonly Color normalBg = new Color32(0, 0, 0, 96);

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with the quests window
        /// freshly shown.
        /// </summary>
        public QuestTests()
        {
            Window.Show("quests");
        }

        private static QuestEntry Entry(int i)
        {
            return Find<QuestScroller>("scroller").container.transform.GetChild(i).GetComponent<QuestEntry>();
        }

        [Fact]
        public void TrackedNormalQuestShowsItsProgressAndReward()
        {
            QuestEntry e = Entry(0);
            Assert.Equal(trackedBg, e.bg.color);
            Assert.True(e.newMarker.gameObject.activeSelf);
            Assert.Equal("Send five transports", e.title.text);
            Assert.False(e.countdown.gameObject.activeSelf);
            Assert.Equal("Send 5 transports", e.objectives[0].description.text);
            Assert.Equal(QuestObjective.colorWip, e.objectives[0].description.color);
            Assert.False(e.objectives[1].gameObject.activeSelf);
            Assert.True(e.progress.gameObject.activeSelf);
            Assert.Equal("3/5", e.progressText.text);
            Assert.Equal("questRewards/coins", e.reward.icon.sprite.name);
            Assert.Equal("20", e.reward.amount.text);
            Assert.False(e.reward.claimButton.gameObject.activeSelf);

            // Showing the window again redraws the entry, and a fractional reward prints as 2.5.
            Models.con.quests[1].reward.amount = 2.5f;
            Window.Show("quests");
            Assert.Equal("2.5", Entry(0).reward.amount.text);
        }

        [Fact]
        public void CompletedDailyQuestCountsDownAndOffersTheClaim()
        {
            QuestEntry e = Entry(1);
            Assert.Equal(normalBg, e.bg.color);
            Assert.False(e.newMarker.gameObject.activeSelf);
            Assert.Equal("<i><color=#CCCCCC>[Daily] </color></i>Daily delivery", e.title.text);
            string left = e.countdown.text;
            // The remaining time must show 4 or 5 hours, and the test waits until the text ticks
            // to a new value.
            Assert.Matches(@"^<b><color=#00AA3D>[45]:\d\d:\d\d</color></b> left$", left);
            RunUntil(() => e.countdown.text != left);
            Assert.Equal(QuestObjective.colorDone, e.objectives[0].description.color);
            Assert.True(e.objectives[0].done.gameObject.activeSelf);
            Assert.False(e.objectives[0].bullet.gameObject.activeSelf);
            Assert.False(e.progress.gameObject.activeSelf);
            Assert.Equal("resources/fur", e.reward.icon.sprite.name);
            Assert.Equal("50", e.reward.amount.text);
            Assert.True(e.reward.claimButton.gameObject.activeSelf);
        }

        [Fact]
        public void TrackButtonTracksTheQuest()
        {
            QuestEntry e = Entry(1);
            e.OnTrackQuestClick();
            // Tracking disables the button until the answer arrives. Afterwards quest 2 is tracked
            // and the two backgrounds swap.
            RunUntil(() => e.trackingButton.interactable);
            Assert.Equal(2, Models.user.trackedQuestID);
            Assert.Equal(trackedBg, e.bg.color);
            Assert.Equal(normalBg, Entry(0).bg.color);
        }

        [Fact]
        public void ClaimButtonClaimsAndShowsTheReward()
        {
            QuestEntry e = Entry(1);
            // Claiming shows the popup with the fur reward, leaves one quest on the user and hides
            // the entry.
            e.OnClaimRewardClick();
            RunUntil(() => e.rewardPopup.gameObject.activeSelf);
            Assert.Equal("resources/fur", e.rewardPopup.icon.sprite.name);
            Assert.Equal("50", e.rewardPopup.amount.text);
            Assert.Single(Models.user.quests);
            Assert.False(e.gameObject.activeSelf);
            e.rewardPopup.OnCloseClick();
            Assert.False(e.rewardPopup.gameObject.activeSelf);
        }

        [Fact]
        public void TrackingAndClaimingWaitForEachOther()
        {
            QuestEntry e = Entry(1);
            e.OnTrackQuestClick();
            // A claim click made while the track request is running is dropped: the claim button
            // stays interactable and both quests remain.
            e.OnClaimRewardClick();
            Assert.True(e.reward.claimButton.interactable);
            RunUntil(() => e.trackingButton.interactable);
            Assert.Equal(2, Models.user.quests.Length);

            e.OnClaimRewardClick();
            // The reverse also holds: a track click made during a claim leaves the tracking button
            // enabled.
            e.OnTrackQuestClick();
            Assert.True(e.trackingButton.interactable);
            RunUntil(() => e.rewardPopup.gameObject.activeSelf);
        }
    }
}
