/*
 * Checks the GameController's view navigation: the history of view states, the transitions between
 * them, and what each state shows. NextView adds a state through a transition, ReplaceView and
 * UpdateView swap a stored state, and ViewBackInstant and ViewBackPan go back. Model updates
 * passed to Models.Update drive the tutorial feedback, the fullscreen pages and the group war
 * display, and duel battles play in the outpost view.
 */
using System;
using System.Linq;
using battle;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.profiles;
using drataVio.models.types;
using drataVio.scene.ui;
using drataVio.town;
using prefabs;
using scene;
using scene.transitions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ViewTests : SceneTest
    {
        private GameController Game => scene.game;
        /// <summary>
        /// The newest entry of the history; ElementAt(1) is the entry below it.
        /// </summary>
        private IViewState Current => Game._stateHistory.Peek();

        private static bool Shown(string name) => start.Program.Find(name).activeSelf;

        /// <summary>
        /// A transition whose promise is rejected at once, so that NextView's failure path can be
        /// driven.
        /// </summary>
        private class FailingTransition : ITransition
        {
            public RSG.IPromise Run(IViewState origin, IViewState target) => RSG.Promise.Rejected(new TimeoutException());
        }

        [Fact]
        public void StartShowsTheTownAboveTheMap()
        {
            // Startup leaves the town's default state on top of the map's default state, the map
            // camera at a field of view of 30, and the town owned by the user.
            Assert.IsType<TownController.DefaultState>(Current);
            Assert.IsType<drataVio.map.MapController.DefaultState>(Game._stateHistory.ElementAt(1));
            Assert.Equal(30f, Game.map.cameraController.camera.fieldOfView);
            Assert.Same(Models.user, Game.town.GetOwner());

            Assert.True(scene.infoOverlay.gameObject.activeSelf);
            Settings.INFO_OVERLAY.ToggleValue();
            // The info overlay hides once the toggled setting is confirmed.
            RunUntil(() => !scene.infoOverlay.gameObject.activeSelf);
        }

        [Fact]
        public void NavigationPansForwardAndGoesBackToTheTown()
        {
            var start = new drataVio.town.OutpostTownController.BattleStartState(new BattleTargetModel { name = "Black Bart" });
            // The second NextView comes while the pan is still running and is dropped. Right after
            // both calls the history still holds two entries, and the pan later ends on the battle
            // start state, not on the visit.
            Game.NextView(Transitions.PAN, start);
            Game.NextView(Transitions.INSTANT, new TownController.VisitState(new UserProfile()));
            Assert.Equal(2, Game._stateHistory.Count);
            RunUntil(() => Current == start);
            Assert.Equal(TownCameraController.STATE_BATTLE_START.position, Game.outpost.cameraController.transform.localPosition);
            Assert.False(Game.town.gameObject.activeSelf);
            Assert.Equal("Black Bart", scene.outpostBattle.battleStart.targetName.text);
            // The battle start state shows the target's name and the start part of the head-up
            // display.
            Assert.True(UiController.headUpDisplay.start.activeSelf);
            Assert.False(UiController.headUpDisplay.play.activeSelf);

            // Going back tears the outpost battle down and shows the town again.
            Game.ViewBackInstant();
            Assert.IsType<TownController.DefaultState>(Current);
            Assert.True(Game.town.gameObject.activeSelf);
            Assert.False(scene.outpostBattle.IsActive());
            Game.ViewBackPan();
            Assert.Equal(2, Game._stateHistory.Count);

            // a failed transition lets the next one run
            var rosa = new UserProfile { userID = 2 };
            // The rejected promise surfaces as a thrown TimeoutException, and the next NextView
            // still runs.
            Assert.Throws<TimeoutException>(() => Game.NextView(new FailingTransition(), new TownController.VisitState(rosa)));
            Game.NextView(Transitions.INSTANT, new TownController.VisitState(rosa));
            Assert.Same(rosa, Game.town.GetOwner());
        }

        [Fact]
        public void MapToggleReplaceAndUpdate()
        {
            var map = new drataVio.map.MapController.DefaultState();
            // UpdateView stores this map state in place of the old one. ToggleMap then brings back
            // that very object without growing the history, and toggling again returns to the
            // town.
            Game.UpdateView(map, typeof(drataVio.map.MapController.DefaultState));
            Game.ToggleMap();
            Assert.Same(map, Current);
            Assert.Equal(2, Game._stateHistory.Count);
            Assert.True(Game.map.gameObject.activeSelf);
            Assert.False(Game.town.gameObject.activeSelf);
            Game.ToggleMap();
            Assert.IsType<TownController.DefaultState>(Current);

            var rosa = new UserProfile { userID = 2 };
            var hank = new UserProfile { userID = 3 };
            Game.NextView(Transitions.INSTANT, new TownController.VisitState(rosa));
            // ReplaceView swaps the top visit, so the history stays at three entries with hank as
            // owner.
            Game.ReplaceView(Transitions.INSTANT, new TownController.VisitState(hank));
            Assert.Equal(3, Game._stateHistory.Count);
            Assert.Same(hank, Game.town.GetOwner());

            var updated = new TownController.VisitState(rosa);
            // UpdateView replaces the current visit state with updated and applies it, so the
            // owner goes back to rosa.
            Game.UpdateView(updated, typeof(TownController.VisitState));
            Assert.Same(updated, Current);
            Assert.Same(rosa, Game.town.GetOwner());

            Game.NextView(Transitions.PAN, new TownController.VisitState(rosa));
            // An update issued while a pan is running still takes effect once the pan ends.
            Game.UpdateView(new TownController.VisitState(hank), typeof(TownController.VisitState));
            RunUntil(() => Game.town.GetOwner() == hank);
        }

        [Fact]
        public void VisitHidesTheOwnTownLayerAndRestoresOnReturn()
        {
            // The mask bit of the layer the town camera hides during a visit.
            int layer = 1 << LayerMask.NameToLayer(TownCameraController.IGNORE_DURING_VISIT_LAYER);
            var rosa = new UserProfile { userID = 2, name = "Rosa" };
            bool restored = false;
            // While visiting, the camera culls that layer. By the time the view has gone back, the
            // callback passed to InstantTo has run and the layer is back in the mask.
            Transitions.InstantTo(new TownController.VisitState(rosa), () => restored = true);
            Assert.Same(rosa, Game.town.GetOwner());
            Assert.Equal(0, scene.townCamera.camera.cullingMask & layer);

            Game.ViewBackInstant();
            Assert.True(restored);
            Assert.Same(Models.user, Game.town.GetOwner());
            Assert.Equal(layer, scene.townCamera.camera.cullingMask & layer);
        }

        [Fact]
        public void ModelChangesOpenFullscreensAndTutorialSteps()
        {
            var feedback = Find<Feedback>("feedback");
            // Two tutorial steps are waiting at start, and closing the first shows the next.
            Assert.Equal("Train units in the barracks.", feedback.text.text);
            feedback.OnCloseClick();
            Assert.Equal("A new outpost is available.", feedback.text.text);
            feedback.OnCloseClick();
            Assert.False(feedback.gameObject.activeSelf);

            // Raising the telegraph to level 1 shows its message once, and sending the same update
            // again shows nothing.
            Models.town.buildings["telegraph"].level = 1;
            Models.Update(new drataVio.core.DefaultResult { town = Models.town });
            Assert.Equal("The telegraph is ready.", feedback.text.text);
            feedback.OnCloseClick();
            Models.Update(new drataVio.core.DefaultResult { town = Models.town });
            Assert.False(feedback.gameObject.activeSelf);

            Models.user.needsVerification = true;
            // Setting needsVerification opens the verify page. Clearing it and emptying the name
            // then opens the name page and closes the verify page.
            Models.Update(new drataVio.core.DefaultResult { user = Models.user });
            Assert.True(Shown("verifyEmail"));
            Models.user.needsVerification = false;
            Models.user.name = "";
            Models.Update(new drataVio.core.DefaultResult { user = Models.user });
            Assert.True(Shown("nameOrLogin"));
            Assert.False(Shown("verifyEmail"));

            // The group war countdown ticks, and a group update carrying only a name hides both
            // the countdown and the standings.
            Assert.Equal("Your group stands 2.", Game.groupWarStandings.text.text);
            string countdown = Game.groupWarCountdown.text.text;
            RunUntil(() => Game.groupWarCountdown.text.text != countdown);
            Models.Update(new drataVio.core.DefaultResult { group = new Group { name = "Loners" } });
            Assert.False(Game.groupWarCountdown.gameObject.activeSelf);
            Assert.False(Game.groupWarStandings.gameObject.activeSelf);
        }

        [Fact]
        public void DuelWithoutActiveBattleShowsTheOpponent()
        {
            // The PvP button stays disabled while the details load; the page then shows the
            // opponent Rosa and the button works again.
            Game.ShowPvPDetails();
            Assert.False(Game.pvpButton.interactable);
            RunUntil(() => Shown("pvpDetails"));
            Assert.Equal("Rosa", Find<PvPDetailsPage>("pvpDetails").opponentName.text);
            Assert.True(Game.pvpButton.interactable);
        }

        [Fact]
        public void ActiveDuelBattlePlaysInTheOutpostView()
        {
            // Marks the first duel battle as active in World. The two closes clear the startup
            // tutorial steps, so the step added here is shown only after the battle.
            World["duel"]["battles"][0]["active"] = true;
            Window.Show("settings");
            Find<Feedback>("feedback").OnCloseClick();
            Find<Feedback>("feedback").OnCloseClick();
            Feedback.AddTutorialStep("after the battle");

            Game.ShowPvPDetails();
            // The battle play view closes the settings window, shows the play part of the display
            // and twelve units, and writes the outcome from the data.
            RunUntil(() => Current is drataVio.town.OutpostTownController.BattlePlayState);
            var play = scene.outpostBattle.battlePlay;
            Assert.False(Shown("settings"));
            Assert.True(UiController.headUpDisplay.play.activeSelf);
            Assert.True(play.gameObject.activeSelf);
            Assert.False(scene.outpostBattle.battleStart.gameObject.activeSelf);
            Assert.Equal("Victory!", play.outcome.text);
            Assert.Equal(12, scene.outpostBattle.units.transform.childCount);

            bool middle = false;
            // Within 9 s the camera passes the battle middle position and comes to rest at the end
            // position.
            for (int frame = 0; frame < 90; frame++)
            {
                Host.Step(0.1f);
                middle |= Game.outpost.cameraController.transform.localPosition == TownCameraController.STATE_BATTLE_MIDDLE.position;
            }
            Assert.True(middle);
            Assert.Equal(TownCameraController.STATE_BATTLE_END.position, Game.outpost.cameraController.transform.localPosition);

            // Going back removes every unit and shows the waiting tutorial step.
            Game.ViewBackInstant();
            Assert.False(scene.outpostBattle.IsActive());
            Assert.Equal(0, scene.outpostBattle.units.transform.childCount);
            Assert.Equal("after the battle", Find<Feedback>("feedback").text.text);
        }

        [Fact]
        public void BattleStartKeepsThePreparedBattleOnlyForPlay()
        {
            var feedback = Find<Feedback>("feedback");
            feedback.OnCloseClick();
            feedback.OnCloseClick();
            Feedback.AddTutorialStep("torn down");
            // Battle data passed in directly, with two units.
            var result = new GetBattleInfo.Result { attacker = "Player", defender = "Bart", units = 2 };

            Game.NextView(Transitions.INSTANT, new drataVio.town.OutpostTownController.BattleStartState(new BattleTargetModel { name = "Bart" }));
            // Moving from the start state to the play state hides the feedback and builds the two
            // units.
            Game.NextView(Transitions.INSTANT, new drataVio.town.OutpostTownController.BattlePlayState(result));
            Assert.False(feedback.gameObject.activeSelf);
            Assert.Equal("Bart", scene.outpostBattle.battlePlay.defender.text);
            Assert.Equal(2, scene.outpostBattle.units.transform.childCount);

            // Going back to the start state keeps the battle and shows the feedback again. Going
            // back once more tears the battle down and shows the new step.
            Game.ViewBackInstant();
            Assert.True(feedback.gameObject.activeSelf);
            Assert.True(scene.outpostBattle.battleStart.gameObject.activeSelf);
            feedback.OnCloseClick();
            Feedback.AddTutorialStep("torn down again");

            Game.ViewBackInstant();
            Assert.Equal("torn down again", feedback.text.text);
            Assert.False(scene.outpostBattle.IsActive());
        }
    }
}
