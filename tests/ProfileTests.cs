/*
 * Drives the profile window through its pages and checks what each page shows and what its buttons
 * do. Every test starts with Open, which shows a profile and waits until the window is active and
 * holds the requested user. The tests then read the controller's profile, achievements, medals or
 * avatar page and call their click handlers directly. Server answers arrive asynchronously, so
 * every check that depends on one waits with RunUntil, while a check made right after a click sees
 * the state from before the answer.
 */
using System.Linq;
using drataVio.models;
using drataVio.models.profiles;
using prefabs;
using prefabs.profile;
using scene;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ProfileTests : SceneTest
    {
        /// <summary>
        /// Shows user 1 as the live Models.user object and any other id as a fresh UserProfile
        /// carrying only that id. It then steps the scene until the window is active and its user
        /// has that id. SentAndDisabledFriendshipsShowTheirButtons keeps the page from one Open and
        /// reads it after the next, so it relies on Find returning the same controller each time.
        /// </summary>
        private ProfilePagesController Open(int userID)
        {
            var w = Find<ProfilePagesController>("profile");
            UserHelpers.DisplayProfile(userID == 1 ? Models.user : new UserProfile { userID = userID });
            RunUntil(() => w.gameObject.activeSelf && w.user.userID == userID);
            return w;
        }

        [Fact]
        public void OwnProfileShowsTheUserWithoutFriendButtons()
        {
            // On the own profile the edit-name button is visible, while every friend, mail and
            // visit control stays hidden.
            var p = Open(1).profile;
            Assert.True(p.editUsernameButton.gameObject.activeSelf);
            Assert.Equal(new[] { "avatarItems/301", "Player", "Traders", "Officer", "Merchant", "logos/1" },
                new[] { p.image.head.sprite.name, p.usernameText.text, p.groupName.text, p.groupStatus.text, p.rankname.text, p.groupIcon.image.sprite.name });
            // The profile page shows only two achievement cards and three medal images, in
            // descending order, even though the title counts nine of twenty-four medals.
            Assert.Equal(2, Shown<ProfileAchievement>(p.acvContainer).Length);
            Assert.Equal("Medals (9 / 24)", p.medalTitle.text);
            Assert.Equal(new[] { "map/9", "map/8", "map/7" }, Shown<ProfileMedal>(p.medalContainer).Select(m => m.image.sprite.name));
            Assert.All(new Component[] { p.addFriend, p.removeFriend, p.friendlistDisabledIndicator, p.actionSendMail, p.btnVisitTown },
                c => Assert.False(c.gameObject.activeSelf));
        }

        /// <summary>
        /// Collects the components of type T under the container whose objects are active in the
        /// hierarchy, so hidden entries are not counted.
        /// </summary>
        private static T[] Shown<T>(GameObject container) where T : Component
        {
            return container.GetComponentsInChildren<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        [Fact]
        public void EditingTheNameChecksTheTrimmedLengthAndSavesOnlyAChange()
        {
            var p = Open(1).profile;
            p.OnEditNameClick();
            // "  Al  " trims to two letters, below the three-letter minimum, so the dialog appears
            // and the edit box stays open.
            p.usernameInput.text = "  Al  ";
            p.OnSaveNameClick();
            Assert.Equal("A name has 3 to 31 letters.", Find<Dialog>("dialog").text.text);
            Assert.True(p.editUsernameBox.activeSelf);

            // " Player " trims to the current name, so the box closes and the save button is still
            // interactable, which shows that no request is in flight.
            p.usernameInput.text = " Player ";
            p.OnSaveNameClick();
            Assert.True(p.saveUsernameButton.interactable);
            Assert.False(p.editUsernameBox.activeSelf);

            p.OnEditNameClick();
            // " Big Al " trims to six letters and differs from the current name, so it is sent;
            // the label and Models.user change only after the answer.
            p.usernameInput.text = " Big Al ";
            p.OnSaveNameClick();
            RunUntil(() => p.usernameText.text == "Big Al");
            Assert.Equal("Big Al", Models.user.name);
        }

        [Fact]
        public void FriendButtonsFollowTheStatusAndTheAnswersUser()
        {
            var me = Models.user;
            // User 3's status makes both friend buttons show, labelled Accept and Reject, and
            // hides the edit-name button.
            var p = Open(3).profile;
            Assert.False(p.editUsernameButton.gameObject.activeSelf);
            Assert.True(p.addFriend.gameObject.activeSelf && p.removeFriend.gameObject.activeSelf);
            Assert.Equal(new[] { "Accept", "Reject" }, new[] { p.addFriendText.text, p.removeFriendText.text });

            p.OnAddFriendClick();
            // Accepting sets the status to active and leaves only the remove button; the answer
            // must not replace the Models.user instance.
            RunUntil(() => p._parent.user.friendStatus == "active");
            Assert.False(p.addFriend.gameObject.activeSelf);
            Assert.Equal("Remove friend", p.removeFriendText.text);
            Assert.Same(me, Models.user);

            p.OnRemoveFrienClick();
            // Removing sets the status to none, and the own user's name is untouched.
            RunUntil(() => p._parent.user.friendStatus == "none");
            Assert.False(p.removeFriend.gameObject.activeSelf);
            Assert.Equal("Add friend", p.addFriendText.text);
            Assert.Equal("Player", Models.user.name);
        }

        [Fact]
        public void SentAndDisabledFriendshipsShowTheirButtons()
        {
            // The statuses are set in World before the profiles open: confirmed shows only a
            // cancel button, and disabled hides both buttons and shows the indicator instead.
            World["players"]["2"]["friendStatus"] = "confirmed";
            World["players"]["3"]["friendStatus"] = "disabled";
            var p = Open(2).profile;
            Assert.False(p.addFriend.gameObject.activeSelf);
            Assert.Equal("Cancel request", p.removeFriendText.text);

            Open(3);
            // p still belongs to the window that Open returned, which now shows user 3.
            Assert.False(p.addFriend.gameObject.activeSelf || p.removeFriend.gameObject.activeSelf);
            Assert.True(p.friendlistDisabledIndicator.gameObject.activeSelf);
        }

        [Fact]
        public void MailNeedsATextAndClosesWhenSent()
        {
            var p = Open(2).profile;
            p.OnSendMailClick();
            // Text of only spaces counts as empty, so the dialog appears and the mail box stays
            // open.
            p.sendMailInput.text = "   ";
            p.OnSubmitMailClick();
            Assert.Equal("Write a message first.", Find<Dialog>("dialog").text.text);
            Assert.True(p.sendMailBox.activeSelf);

            p.sendMailInput.text = "Howdy";
            p.OnSubmitMailClick();
            // A real text closes the box once the server answers.
            RunUntil(() => !p.sendMailBox.activeSelf);
        }

        [Fact]
        public void VisitingATownClosesTheProfileAndGoingBackOpensItAgain()
        {
            var w = Open(2);
            // Visiting user 2's town hides the profile, and going back reopens it on the same
            // user.
            w.profile.OnVisitTownClick();
            RunUntil(() => Controllers.town.GetOwner().userID == 2);
            Assert.False(w.gameObject.activeSelf);
            GameController.instance.ViewBackInstant();
            RunUntil(() => w.gameObject.activeSelf);
            Assert.Equal(2, w.user.userID);
        }

        [Fact]
        public void GroupAndRanksOpenTheirWindows()
        {
            var w = Open(3);
            // The group button swaps the profile for the group window, filled with user 3's group
            // name and logo.
            w.profile.SwitchToGroup();
            var g = Find<GroupWindow>("group");
            Assert.True(g.gameObject.activeSelf && !w.gameObject.activeSelf);
            Assert.Equal("Outlaws", g.groupName.text);
            Assert.Equal("logos/2", g.logo.image.sprite.name);

            // The ranks button likewise replaces the profile with the ranks window.
            Open(2).profile.OnShowRanksClick();
            Assert.True(Window.Find("ranks").gameObject.activeSelf && !w.gameObject.activeSelf);
        }

        [Fact]
        public void AchievementsPageSortsTheCardsAndMarksThemRead()
        {
            var w = Open(1);
            w.profile.OnShowAchievementsClick();
            var a = w.achievements;
            // Each row holds two cards, left then right, so flattening the rows gives the four
            // titles in card order.
            var rows = Shown<AchievementRowEntity>(a.acvScroller.container);
            Assert.Equal(new[] { "Fur Trader", "Wagon Master", "Socialite", "Gold Digger" },
                rows.SelectMany(r => new[] { r.left, r.right }).Select(c => c._textTitle.text));
            var fur = rows[0].left;
            // Fur Trader's text reads 20 / 50, while its slider holds 10 out of a maximum of 40.
            Assert.Equal(new object[] { "Sell 50 fur.", "20", "20 / 50", 10f, 40f },
                new object[] { fur._textDescription.text, fur._textRewardVal.text, fur._textProgress.text, fur._progress.value, fur._progress.maxValue });
            var done = rows[0].right;
            // The finished Wagon Master card shows its progress as the plain target 10 and has a
            // date. The unfinished Socialite card has no date, and Gold Digger reads 0 / 1.
            Assert.Equal(new[] { "Send 10 transports.", "10", "", "0 / 1" },
                new[] { done._textDescription.text, done._textProgress.text, rows[1].left._textDate.text, rows[1].right._textProgress.text });
            Assert.NotEqual("", done._textDate.text);
            // The first three cards are fully opaque and Gold Digger is faded to 0.25. The totals
            // read 2 of 4 achievements, 3 of 9 stages and 60 of 130 points.
            Assert.Equal(new[] { 1f, 1f, 1f, 0.25f },
                rows.SelectMany(r => new[] { r.left, r.right }).Select(c => c.GetComponent<CanvasGroup>().alpha));
            Assert.Equal(new[] { "Achievements: 2 / 4", "Stages: 3 / 9", "Score: 60 / 130" },
                new[] { a.progressAcvText.text, a.progressStagesText.text, a.progressScoreText.text });
            // Opening the page clears the unread count once its request is answered.
            RunUntil(() => Models.user.numUnreadAchievements == 0);
        }

        [Fact]
        public void MedalsBelowTheIterationAreUnlocked()
        {
            var w = Open(1);
            w.profile.OnShowMedalsClick();
            var medals = Shown<Medal>(w.medals.medalsContainer);
            // All 25 medals appear; those with ids below 10 are opaque and the rest are faded to
            // 0.25.
            Assert.Equal(25, medals.Length);
            Assert.All(medals, m => Assert.Equal(m.medalID < 10 ? 1f : 0.25f, m.GetComponent<CanvasGroup>().alpha));
        }

        [Fact]
        public void AvatarPageChoosesItemsIntoTheCartAndKeepsNonRemovableSlots()
        {
            var w = Open(1);
            w.profile.OnShowAvatarClick();
            var v = w.avatar;
            // Searches inactive items too, so an item is found even while it is hidden.
            AvatarItemController Item(int id) => v.itemBox.avatarItemContainer.GetComponentsInChildren<AvatarItemController>(true).First(i => i.item.id == id);
            var shown = Shown<AvatarItemController>(v.itemBox.avatarItemContainer);
            // The visible items appear in this order. Each free item is both owned and worn, and
            // no priced item is both.
            Assert.Equal(new[] { 201, 301, 401, 101, 102, 501 }, shown.Select(i => i.item.id));
            Assert.All(shown, i => Assert.Equal(i.item.price == 0, i.owned.activeSelf && i.active.activeSelf));

            // Choosing the priced item 401 wears it, puts it on the preview's beard and adds one
            // cart line at its price of 50.
            Item(401).OnClick();
            Assert.True(Item(401).active.activeSelf);
            Assert.Equal("avatarItems/401", v.preview.beard.sprite.name);
            Assert.Equal(new[] { "50" }, Shown<CartItemController>(v.cart.gameObject).Select(c => c.price.text));

            // Choosing 201 and then clicking 401 again leaves 201 worn, takes 401 off and empties
            // the cart.
            Item(201).OnClick();
            Item(401).OnClick();
            Assert.True(Item(201).active.activeSelf);
            Assert.False(Item(401).active.activeSelf);
            Assert.Empty(Shown<CartItemController>(v.cart.gameObject));
        }

        [Fact]
        public void NewsHofEntryShowsTheGroupAndRank()
        {
            // Builds a bare hall-of-fame entry with a logo and fills it directly. Group rank 2
            // shows as Leader after the group name, a user without a group gets an empty group
            // line, and Hide deactivates the entry.
            var e = start.SceneBuilder.Add<NewsHofEntry>("hof", scene.root);
            e.logo = start.SceneBuilder.Add<Logo>("logo", e.gameObject);
            e.SetData(new UserProfile { name = "Hank", group = new Group { name = "Outlaws", logo = "2" }, groupRank = 2 });
            Assert.Equal(new[] { "Hank", "Outlaws - Leader", "logos/2" }, new[] { e.nick.text, e.group.text, e.logo.image.sprite.name });
            e.SetData(new UserProfile { name = "Rosa" });
            Assert.Equal("", e.group.text);
            e.Hide();
            Assert.False(e.gameObject.activeSelf);
        }
    }
}
