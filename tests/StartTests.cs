using System;
using drataVio;
using drataVio.core;
using drataVio.models;
using drataVio.models.types;
using drataVio.town;
using scene;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void LoadingFillsTheModelsAndHidesTheScreen()
        {
            Assert.Equal("Player", Models.user.name);
            Assert.Equal(100, Models.town.maxWares["gold"]);
            Assert.Equal("loading", Models.map.transports["fur"].status);
            Assert.Equal("Traders", Models.group.name);
            Assert.True(Models.con.quests[2].isDaily);
            Assert.Equal("Victory!", Models.i18n.Get("battle.won"));
            Assert.True(Settings.SOUND.IsEnabled());
            Assert.InRange((App.ServerNow - DateTime.UtcNow).TotalSeconds, -1, 1);
            Assert.False(scene.app.loadingScreen.gameObject.activeSelf);
        }

        [Fact]
        public void TownIsTheCurrentViewAboveTheMap()
        {
            var history = GameController.instance._stateHistory.ToArray();
            Assert.IsType<TownController.DefaultState>(history[0]);
            Assert.IsType<drataVio.map.MapController.DefaultState>(history[1]);
            Assert.True(scene.infoOverlay.gameObject.activeSelf);
        }
    }
}
