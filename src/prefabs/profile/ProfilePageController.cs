/*
 * Profile page for _parent.user, which can be the player or another user. RefreshUser redraws the
 * avatar, name, group, rank, latest achievements, recent medals and action buttons, and closes the
 * name editor and the mail box. Editing the name, the avatar builder and the achievement, medal
 * and avatar subpages work only on the player's own profile. Mail, town visits and friend actions
 * appear only for other users. Friend actions pass the returned user back to the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.profiles;
using drataVio.models.types;
using drataVio.town;
using drataVio.tutorial;
using prefabs;
using scene.audio;
using System.Linq;

namespace prefabs.profile {
    public class ProfilePageController : AProfilePage {
        public ProfileImage image;
        public Button avatarBuilderButton;
        public GameObject usernameBox;
        public Text usernameText;
        public GameObject editUsernameBox;
        public Button editUsernameButton;
        public InputField usernameInput;
        public Button saveUsernameButton;
        public Image rankIcon;
        public Text rankname;
        public Logo groupIcon;
        public Text groupName;
        public Text groupStatus;
        public Button btnVisitTown;

        public Button addFriend;
        public Text addFriendText;
        public Button removeFriend;
        public Text removeFriendText;
        public Image friendlistDisabledIndicator;

        public Text acvTitle;
        public GameObject acvContainer;
        public ProfileAchievement acvPrefab;
        /// <summary>
        /// Both pools are created together on the first RefreshUser.
        /// </summary>
        GOPool<ProfileAchievement> _acvPool;

        public Text medalTitle;
        public GameObject medalContainer;
        public ProfileMedal medalPrefab;
        GOPool<ProfileMedal> _medalPool;

        public Button actionSendMail;
        public GameObject sendMailBox;
        public InputField sendMailInput;

        public ProfilePagesController _parent;

        public override void RefreshUser() {
            if(UserHelpers.IsMyUser(_parent.user)) {
                // Viewing your own profile adds and shows the profile tutorial step.
                Feedback.AddTutorialStep(Tutorial.ProfileStep()).Show();
            }

            // Pools must exist before RefreshAchievements and RefreshMedals use them.
            if(_acvPool == null) {
                _acvPool = GOPool.Create(acvPrefab);
                _medalPool = GOPool.Create(medalPrefab);
            }
            RefreshImage();
            RefreshName();
            RefreshGroup();

            RefreshRank();
            RefreshAchievements();
            RefreshMedals();

            PrepareActions();
            HideNameEditor();
            HideSendMailBox();
        }

        public override void RefreshGroup() {
            // Without a group, the icon and status are hidden and the name shows the localized "no
            // group" text.
            groupIcon.gameObject.SetActive(_parent.user.group != null);
            groupStatus.gameObject.SetActive(_parent.user.group != null);

            if(_parent.user.group == null) {
                groupName.text = Models.i18n.Get("profile.noGroup");
                return;
            }

            groupIcon.SetData(_parent.user.group);
            groupName.text = UserHelpers.GroupText(_parent.user);
            // The group rank is localized with a key built from the rank value.
            groupStatus.text = Models.i18n.Get("group.rank." + _parent.user.groupRank);
        }

        void RefreshName() {
            usernameText.text = _parent.user.name;
            // The edit button appears only on the player's own profile.
            editUsernameButton.gameObject.SetActive(UserHelpers.IsMyUser(_parent.user));
        }

        void RefreshImage() {
            image.SetData(_parent.user);
            // The avatar builder button appears only on the player's own profile.
            avatarBuilderButton.gameObject.SetActive(UserHelpers.IsMyUser(_parent.user));
        }

        void RefreshRank() {
            rankIcon.sprite = Models.con.GetRankSprite(_parent.user.rank);
            rankname.text = Models.i18n.Get("rank_" + _parent.user.rank);
        }

        void RefreshAchievements() {
            // On your own profile the title shows finished achievements against all achievements
            // of class "user", for example "(12 / 40)". Other profiles show the title alone.
            if(UserHelpers.IsMyUser(_parent.user)) {
                acvTitle.text = string.Format("{0} ({1} / {2})",
                    Models.i18n.Get("profileNewAchievements"),
                    Models.user.achievements.Count(e => e.Value.dtDone.HasValue),
                    Models.con.achievements.Count(e => e.Value.clazz == "user"));
            } else {
                acvTitle.text = Models.i18n.Get("profileNewAchievements");
            }
            _acvPool.Mark();
            // Adds one pooled entry per latest achievement, in list order.
            foreach(var a in _parent.user.latestAchievements) {
                _acvPool.AddTo(acvContainer).SetData(a.acvID, a.stage);
            }
            _acvPool.Trim();
        }

        void RefreshMedals() {
            // maxMedal is iteration - 1, capped at 24. The title shows that number, so iteration 6
            // gives "(5 / 24)".
            int maxMedal = _parent.user.iteration - 1;
            if(maxMedal > 24) maxMedal = 24;

            medalTitle.text = string.Format("{0} ({1} / {2})",
                Models.i18n.Get("profileNewMedals"),
                maxMedal,
                24);
            _medalPool.Mark();
            // Adds medals from maxMedal downward and stops after adding maxMedal - 2, so at most
            // three appear. Iteration 6 shows 5, 4 and 3. Iteration 2 shows 1 and 0. Iteration 0
            // gives maxMedal -1, and no medal is added.
            for(int i = maxMedal; i >= 0; i--) {
                _medalPool.AddTo(medalContainer).SetData(i);
                if(i <= maxMedal - 2) {
                    break;
                }
            }
            _medalPool.Trim();
        }

        public void PrepareActions() {
            var me = UserHelpers.IsMyUser(_parent.user);
            actionSendMail.gameObject.SetActive(!me);
            btnVisitTown.gameObject.SetActive(!me);

            // Your own profile always uses the "self" status, whatever friendStatus holds.
            SetFriendAction(me ? "self" : _parent.user.friendStatus);
        }

        private void SetFriendAction(string friendStatus) {
            // "self" hides every friend control. "none" offers add. "confirmed" offers cancel.
            // "pending" offers accept and reject. "active" offers remove. "disabled" shows only
            // the indicator. Any other status leaves the controls as they were.
            switch(friendStatus) {
                case "self":
                    addFriend.gameObject.SetActive(false);
                    removeFriend.gameObject.SetActive(false);
                    friendlistDisabledIndicator.gameObject.SetActive(false);
                    break;
                case "none":
                    addFriend.gameObject.SetActive(true);
                    removeFriend.gameObject.SetActive(false);
                    friendlistDisabledIndicator.gameObject.SetActive(false);

                    addFriendText.text = Models.i18n.Get("profile.addFriend");
                    break;
                case "confirmed":
                    addFriend.gameObject.SetActive(false);
                    removeFriend.gameObject.SetActive(true);
                    friendlistDisabledIndicator.gameObject.SetActive(false);

                    removeFriendText.text = Models.i18n.Get("profile.cancelFriend");
                    break;
                case "pending":
                    addFriend.gameObject.SetActive(true);
                    removeFriend.gameObject.SetActive(true);
                    friendlistDisabledIndicator.gameObject.SetActive(false);

                    addFriendText.text = Models.i18n.Get("profile.acceptFriend");
                    removeFriendText.text = Models.i18n.Get("profile.rejectFriend");
                    break;
                case "active":
                    addFriend.gameObject.SetActive(false);
                    removeFriend.gameObject.SetActive(true);
                    friendlistDisabledIndicator.gameObject.SetActive(false);

                    removeFriendText.text = Models.i18n.Get("profile.removeFriend");
                    break;
                case "disabled":
                    addFriend.gameObject.SetActive(false);
                    removeFriend.gameObject.SetActive(false);
                    friendlistDisabledIndicator.gameObject.SetActive(true);
                    break;
            }
        }

        public void OnAddFriendClick() {
            Sound.BUTTON.Play();
            AddFriend();
        }

        private void AddFriend() {
            new AddFriend(new ActionButton(addFriend), _parent.user)
				.Run(result => {
                    // The returned user goes to the parent, which replaces the displayed user.
                    _parent.SetUser(result.user);
                });
        }

        public void OnRemoveFrienClick() {
            Sound.BUTTON.Play();
            RemoveFriend();
        }

        private void RemoveFriend() {
            new RemoveFriend(new ActionButton(removeFriend), _parent.user)
				.Run(result => {
                    _parent.SetUser(result.user);
                });
        }

        public void OnEditNameClick() {
            Sound.BUTTON.Play();
            ShowNameEditor();
        }

        void ShowNameEditor() {
            // The editor starts with the current name.
            usernameInput.text = _parent.user.name;

            usernameBox.SetActive(false);
            editUsernameBox.SetActive(true);
        }

        public void OnCancelNameEditClick() {
            Sound.BUTTON.Play();
            HideNameEditor();
        }

        void HideNameEditor() {
            usernameBox.SetActive(true);
            editUsernameBox.SetActive(false);
        }

        public void OnSaveNameClick() {
            Sound.BUTTON.Play();
            SaveUsername();
        }

        void SaveUsername() {
            var n = usernameInput.text.Trim();
            // The trimmed name must pass CheckLength(3, 31); otherwise an error dialog appears and
            // the editor stays open.
            if(!n.CheckLength(3, 31)) {
                Dialog.Error(Models.i18n.Get("username.minLengthError"));
                return;
            }
            // An unchanged name sends no request.
            if(n != _parent.user.name) {
                new ModifyUser(new ActionButton(saveUsernameButton), "name", n).Run();
            }
            // The editor closes without waiting for the rename request to finish.
            HideNameEditor();
        }

        public void OnSendMailClick() {
            Sound.BUTTON.Play();
            // Each open starts with an empty message.
            sendMailInput.text = string.Empty;
            sendMailBox.SetActive(true);
        }

        public void OnCancelMailClick() {
            Sound.BUTTON.Play();
            HideSendMailBox();
        }

        void HideSendMailBox() {
            sendMailBox.SetActive(false);
        }

        public void OnSubmitMailClick() {
            Sound.BUTTON.Play();
            SendMail();
        }

        private void SendMail() {
            var message = sendMailInput.text.Trim();
            // Mail that is empty after trimming is refused with an error dialog.
            if(string.IsNullOrEmpty(message)) {
                Dialog.Error(Models.i18n.Get("message.compose.noMessage"));
                return;
            }
            new SendMessage(new ActionButton(actionSendMail), _parent.user.userID,
                message, "user")
				.Run(result => {
                    // The mail box closes only after the send succeeds.
                    HideSendMailBox();
                });
        }

        public void OnVisitTownClick() {
            Sound.BUTTON.Play();
            ShowTown();
        }

        void ShowTown() {
            // Captures the user before the transition, so going back reopens this user's profile.
            var newUser = _parent.user;

            scene.transitions.Transitions.InstantTo(new TownController.VisitState(newUser), () => {
                UserHelpers.DisplayProfile(newUser);
            });
        }

        public void SwitchToGroup() {
            // On your own profile the group comes from Models.group when the user has one;
            // otherwise the group comes from the displayed user. With no group, nothing happens
            // and the profile stays open.
            if(UserHelpers.IsMyUser(_parent.user)) {
                if(Models.user.hasGroup) {
                    _parent.Hide();
                    GroupHelpers.DisplayProfile(Models.group);
                }
            } else if(_parent.user.group != null) {
                _parent.Hide();
                GroupHelpers.DisplayProfile(_parent.user.group);
            }
        }

        public void OnShowAchievementsClick() {
            Sound.BUTTON.Play();
            // The click sound plays on every profile, but the subpage opens only on your own.
            if(UserHelpers.IsMyUser(_parent.user)) {
                _parent.ShowAchievements();
            }
        }

        public void OnShowMedalsClick() {
            Sound.BUTTON.Play();
            if(UserHelpers.IsMyUser(_parent.user)) {
                _parent.ShowMedals();
            }
        }

        public void OnShowAvatarClick() {
            Sound.BUTTON.Play();
            if(UserHelpers.IsMyUser(_parent.user)) {
                _parent.ShowAvatar();
            }
        }

        public void OnShowRanksClick() {
            Sound.BUTTON.Play();
            // The profile is hidden before the ranks window opens.
            _parent.Hide();
            Window.Show("ranks");
        }
    }
}
