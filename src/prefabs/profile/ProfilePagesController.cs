/*
 * Hosts the profile sub-pages and shows one of them at a time. ShowNew swaps the page and sets the
 * user; ShowPage swaps the page and refreshes it with the current user. For the player's own user
 * it subscribes to user and group change events, and the active page refreshes when one fires; for
 * any other user it refreshes immediately. The subscription is dropped on disable and before any
 * new user is set.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using drataVio;
using drataVio.core;
using drataVio.models;
using drataVio.models.profiles;

namespace prefabs.profile
{
    public class ProfilePagesController : FullscreenWindow
    {
        public ProfilePageController profile;
        public MedalsPageController medals;
        public AchievementsPageController achievements;
        public AvatarPageController avatar;

        /// <summary>
        /// Null until the first ShowNew call. ShowPage, the refresh methods and OnCloseClick use it
        /// without a check, so a ShowNew must come first.
        /// </summary>
        private AProfilePage _activePage;
        private IUserProfileable _user;

        /// <summary>
        /// Tracks the event subscription so it is removed exactly once.
        /// </summary>
        private bool _registered;

        private void OnDisable()
        {
            if (_registered) Unregister();
        }

        #region Registration

        private void Register()
        {
            ChangeEventSource<User>.Changed += OnUserChanged;
            ChangeEventSource<Group>.Changed += OnGroupChanged;

            _registered = true;
        }

        private void Unregister()
        {
            ChangeEventSource<User>.Changed -= OnUserChanged;
            ChangeEventSource<Group>.Changed -= OnGroupChanged;

            _registered = false;
        }

        #endregion

        /// <summary>
        /// A null user throws. Any earlier subscription is dropped before deciding whether to
        /// subscribe again.
        /// </summary>
        public void SetUser(IUserProfileable user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            _user = user;

            if (_registered) Unregister();

            if (UserHelpers.IsMyUser(_user))
            {
                Register();
            }
            else
            {
                RefreshUser();
                RefreshGroup();
            }
        }

        public IUserProfileable user { get { return _user; } }

        #region Handlers

        private void OnUserChanged()
        {
            // The own user object is read again from the models whenever it changes.
            _user = Models.user;
            RefreshUser();
        }

        private void OnGroupChanged()
        {
            RefreshGroup();
        }

        #endregion

        private void RefreshUser()
        {
            _activePage.RefreshUser();
        }

        private void RefreshGroup()
        {
            _activePage.RefreshGroup();
        }

        private void ShowNew(IUserProfileable user, AProfilePage page)
        {
            // The implicit Unity bool check skips hiding when no page has been shown yet.
            if (_activePage) _activePage.SetActive(false);

            _activePage = page;
            _activePage.SetActive(true);

            SetUser(user);
        }

        private void ShowPage(AProfilePage page)
        {
            _activePage.SetActive(false);

            _activePage = page;
            _activePage.SetActive(true);

            RefreshUser();
            RefreshGroup();
        }

        public void ShowNewProfile(IUserProfileable user)
        {
            ShowNew(user, profile);
        }

        public void ShowProfile()
        {
            ShowPage(profile);
        }

        public void ShowMedals()
        {
            ShowPage(medals);
        }

        public void ShowNewAchievements(IUserProfileable user)
        {
            ShowNew(user, achievements);
        }

        public void ShowAchievements()
        {
            ShowPage(achievements);
        }

        public void ShowAvatar()
        {
            ShowPage(avatar);
        }

        public override void OnCloseClick()
        {
            // The active page is hidden before the base window closes.
            _activePage.SetActive(false);

            base.OnCloseClick();
        }
    }
}
