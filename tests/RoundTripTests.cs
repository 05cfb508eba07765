/*
 * Covers the startup load and the request round trip. The loading screen shows until every model
 * has arrived, settings change only once the server confirms them, an error answer shows a dialog
 * and skips the caller's callback, and logout quits only after the answer. While a request is
 * running, the action's button is disabled; an error answer enables it again.
 */
using System;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.types;
using prefabs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LoadingTests : SceneTest
    {
        public LoadingTests() : base(false)
        {
        }

        [Fact]
        public void StartShowsTheLoadingScreenUntilTheModelsAreIn()
        {
            int userChanges = 0;
            // After 0.1 s the screen shows some progress but no user yet. The finished load must
            // raise exactly one User change, fill every model and set the server clock to within a
            // second of UTC.
            ChangeEventSource<User>.Changed += () => userChanges++;
            Host.Step(0.1f);
            var loading = scene.app.loadingScreen;
            Assert.True(loading.gameObject.activeSelf);
            Assert.True(loading.slider.value > 0);
            Assert.Null(Models.user);

            RunUntil(() => !loading.gameObject.activeSelf);
            Assert.Equal(1, userChanges);
            Assert.Equal("Player", Models.user.name);
            Assert.Equal(100, Models.town.maxWares["gold"]);
            Assert.Equal("loading", Models.map.transports["fur"].status);
            Assert.Equal("Traders", Models.group.name);
            Assert.True(Models.con.quests[2].isDaily);
            Assert.Equal("Victory!", Models.i18n.Get("battle.won"));
            Assert.InRange((drataVio.App.ServerNow - DateTime.UtcNow).TotalSeconds, -1, 1);
        }
    }

    public class RoundTripTests : SceneTest
    {
        /// <summary>
        /// An action that posts to a path the server does not know, which makes the server send
        /// back an error answer.
        /// </summary>
        private class Unknown : AAction<DefaultResult>
        {
            public Unknown(ActionButton button) : base(drataVio.core.HttpMethod.Post, "unknown", button)
            {
            }
        }

        [Fact]
        public void ToggledSettingChangesWhenTheAnswerArrives()
        {
            int changed = 0;
            // A true event adds 1 and a false one adds 100, so a total of 1 proves there was
            // exactly one change, and it was to true.
            Settings.MUSIC.Changed += value => changed += value ? 1 : 100;
            Assert.False(Settings.MUSIC.IsEnabled());

            // Toggling sends a request, and the setting flips only once the answer arrives.
            Settings.MUSIC.ToggleValue();
            Assert.False(Settings.MUSIC.IsEnabled());
            RunUntil(() => Settings.MUSIC.IsEnabled());
            Assert.Equal(1, changed);
            Assert.True(Models.user.settings["music"]);

            Settings.MUSIC.SaveLocally(true);
            Assert.Equal(1, PlayerPrefs.GetInt("settings.music"));
        }

        [Fact]
        public void SettingToTheKnownValueSendsNothing()
        {
            int userChanges = 0;
            ChangeEventSource<User>.Changed += () => userChanges++;
            userChanges = 0;
            // Sound is already on, so setting it on sends nothing, and no User change follows
            // within half a second.
            Settings.SOUND.SetValue(true);
            start.Program.RunUntil(() => false, 0.5f);
            Assert.Equal(0, userChanges);

            // Setting a value needs a loaded user; with none, SetValue throws.
            Models.user = null;
            Assert.Throws<InvalidOperationException>(() => Settings.SOUND.SetValue(false));
        }

        [Fact]
        public void AnErrorAnswerShowsTheDialogAndSkipsTheCallback()
        {
            var button = scene.game.pvpButton;
            bool called = false;
            new Unknown(new ActionButton(button)).Run(_ => called = true);
            Assert.False(button.interactable);

            var dialog = Find<Dialog>("dialog");
            RunUntil(() => dialog.gameObject.activeSelf);
            Assert.Equal("unknown action", dialog.text.text);
            Assert.True(button.interactable);
            Assert.False(called);
        }

        [Fact]
        public void LogoutQuitsWhenTheServerAnswers()
        {
            var entry = Find<LogoutSettingEntity>("logout");
            Window.Show("settings");
            Assert.True(entry.gameObject.activeInHierarchy);
            Assert.Equal(new[] { "Log out", "Log out", "Leave the game on this device." },
                new[] { entry.labelText.text, entry.buttonText.text, entry.hintText.text });

            entry.OnButtonClick();
            // The quit request waits for the server's answer.
            Assert.False(Application.quitRequested);
            RunUntil(() => Application.quitRequested);
        }
    }
}
