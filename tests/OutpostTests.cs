/*
 * Drives the outposts page as a player would and checks the texts, icons and switches it shows.
 * Each test opens the page for one ware type and clicks through its handlers. Server actions land
 * later, so the tests poll with RunUntil until the client models or the scene show the answer.
 * World reaches the server's data and Models the client's copy. Tests change either side before
 * opening the page to set up a case.
 */
using System.Linq;
using drataVio;
using drataVio.models;
using prefabs;
using start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OutpostTests : SceneTest
    {
        private static OutpostsPageController Open(string type)
        {
            // SetType is the callback that Window.Show runs for the page, so the type is set while
            // the window is shown. The page is then looked up by its name.
            Window.Show<OutpostsPageController>("outposts", p => p.SetType(type));
            return Find<OutpostsPageController>("outposts");
        }

        private static Dialog Dialog => Find<Dialog>("dialog");

        [Fact]
        public void AWareTabShowsItsSections()
        {
            var page = Open("gold");
            Assert.Contains("Gold", page.header.text);
            Assert.Contains("Gold Creek", page.header.text);
            Assert.True(page.transport.gameObject.activeInHierarchy);
            Assert.Equal("Gold: 10 / 100", page.sell.stock.text);
            Assert.Equal("Bank: 1 / 5", page.buildings.shop.text);
            Assert.False(page.lockedPane.gameObject.activeSelf);
            // Gold's tab is the second of the five nav items, so only its mark is on.
            Assert.Equal(new[] { false, true, false, false, false }, page.navItems.Select(n => n.selectedMark.gameObject.activeSelf));
        }

        [Fact]
        public void AnUnassignedWareShowsTheLockedHintAndTheNextOutpost()
        {
            var page = Open("cattle");
            Assert.Contains("Red Mesa", page.header.text);
            Assert.Equal("Your Cattle outpost is not assigned yet.", page.lockedPane.hint.text);
            // A ware without an assigned outpost hides both the transport-and-sell block and the
            // buildings, though the header still names Red Mesa.
            Assert.False(page.transportAndSell.activeSelf);
            Assert.False(page.buildings.gameObject.activeSelf);
        }

        [Fact]
        public void TheReportsTabListsTheHistory()
        {
            var page = Open("fur");
            Find<OutpostNavItem>("nav_reports").OnClick();
            var list = page.reports.scroller.container;
            // The list fills only once the history arrives, so the test waits for all seven
            // entries before it reads them.
            RunUntil(() => list.GetComponentsInChildren<TransportEntry>().Length == 7);
            Assert.Equal("Reports", page.header.text);
            Assert.False(page.transportAndSell.activeSelf);
            Assert.True(page.navItems[4].selectedMark.gameObject.activeSelf);
            var entries = list.GetComponentsInChildren<TransportEntry>();
            Assert.Equal("buildingIcons/furTransport", entries[0].resultIcon.sprite.name);
            // The fourth entry is a razzia: a loss of 20, the razzia icon, and an amount colour
            // unlike that of a normal delivery.
            var razzia = entries[3];
            Assert.Equal("-20", razzia.amount.text);
            Assert.Equal("map/0", razzia.stateIcon.sprite.name);
            Assert.Equal("icons/razzia", razzia.resultIcon.sprite.name);
            Assert.NotEqual(entries[0].amount.color, razzia.amount.color);
            Assert.NotEmpty(razzia.dt.text);
        }

        [Fact]
        public void StartSendsTheTransportWithALiveCountdown()
        {
            var t = Open("fur").transport;
            Assert.StartsWith("Load <color=#01ADEF>100</color> fur", t.transportMessage.text);
            Assert.Equal("Max. 30:00", t.progressText.text);
            t.OnButtonClick();
            RunUntil(() => Models.map.transports["fur"].IsActive());
            // The server takes min(depot wares, transport capacity) from the depot. A depot
            // keeping 20 after loading 100 is that subtraction as seen on the client.
            Assert.Equal(20, Models.town.buildings["furDepot"].wares);
            Assert.True(t.toDistrict.activeSelf);
            // The price may be 30 or 31, so the check does not depend on exactly how much time has
            // passed since the start.
            Assert.Matches("Finish for 3[01] coins", t.buttonCaption.text);
            // The countdown must move off its full 30:00 by itself, so the timer ticks while the
            // page is open.
            RunUntil(() => t.progressText.text.StartsWith("29:5"));
        }

        [Fact]
        public void StartIsOffWithoutATransportBuildingOrStock()
        {
            // Each change alone switches the button off: first an empty depot, then, with stock
            // back, a transport building at level 0.
            Models.town.buildings["furDepot"].wares = 0;
            Assert.False(Open("fur").transport.button.interactable);
            Models.town.buildings["furDepot"].wares = 5;
            Models.town.buildings["furTransport"].level = 0;
            Assert.False(Open("fur").transport.button.interactable);
        }

        [Fact]
        public void FinishAsksAndBuysTheRestOfTheTrip()
        {
            var t = Open("gold").transport;
            t.OnButtonClick();
            // Finishing asks first. After yes, the server takes the 60 coins, so 500 becomes 440
            // in its data, and the wagon turns to unloading.
            Assert.Equal("Spend 60 coins?", Dialog.text.text);
            Dialog.OnYesClick();
            RunUntil(() => Models.map.transports["gold"].IsUnloading());
            Assert.StartsWith("<color=#01ADEF>50</color> gold from", t.transportMessage.text);
            Assert.Equal(440, (int)World["user"]["coins"]);
        }

        [Fact]
        public void FinishWithoutEnoughCoinsShowsTheErrorAndKeepsTheTrip()
        {
            // With 10 coins the server refuses the 60-coin finish and answers with the error. The
            // dialog shows that error and the trip stays active.
            World["user"]["coins"] = 10;
            Open("gold").transport.OnButtonClick();
            Dialog.OnYesClick();
            RunUntil(() => Dialog.gameObject.activeSelf);
            Assert.Equal("not enough coins", Dialog.text.text);
            Assert.True(Models.map.transports["gold"].IsActive());
        }

        [Fact]
        public void AnOverdueTripCostsNothingAndCannotBeBought()
        {
            // An end 5 seconds in the past clamps the countdown to 0:00 and the price to 0, and
            // the button is off.
            Models.map.transports["gold"].dtEnd = App.ServerNow.AddSeconds(-5);
            var t = Open("gold").transport;
            Assert.Equal("0:00", t.progressText.text);
            Assert.Equal("Finish for 0 coins", t.buttonCaption.text);
            Assert.False(t.button.interactable);
        }

        [Fact]
        public void UnloadMovesWhatFitsThenReportsAFullStorage()
        {
            var t = Open("wood").transport;
            // The server moves min(80 arriving, room left). 70 fitting means the store held 30 of
            // 100, which leaves 10 on the wagon, and it stays unloading since that amount is not
            // 0.
            Assert.Matches("^<color=#01ADEF>80</color> wood from .* arrived", t.transportMessage.text);
            t.OnButtonClick();
            RunUntil(() => Dialog.gameObject.activeSelf);
            Assert.Equal(100, Models.town.wares["wood"]);
            Assert.Equal(10, Models.map.transports["wood"].amount);
            Assert.Equal("Only 70 of 80 Wood fit into the Sawmill.", Dialog.text.text);
            Dialog.OnCloseClick();
            // With the store full, the second click shows its message at once, with no RunUntil in
            // between.
            t.OnButtonClick();
            Assert.Equal("There is no room for more Wood.", Dialog.text.text);
        }

        [Fact]
        public void UnloadingAllSendsTheWagonBack()
        {
            // With an empty store all 80 fit, so the wagon's amount reaches 0 and the server sends
            // it back as returning, with no dialog.
            World["town"]["wares"]["wood"] = 0;
            var t = Open("wood").transport;
            t.OnButtonClick();
            RunUntil(() => Models.map.transports["wood"].IsReturn());
            Assert.Equal(80, Models.town.wares["wood"]);
            Assert.True(t.toOutpost.activeSelf);
            Assert.False(Dialog.gameObject.activeSelf);
        }

        [Fact]
        public void ABlockFreezesTheTimeAndItsOverlayOpensTheDetails()
        {
            var fur = Models.map.transports["fur"];
            // The block started a minute ago with 10 minutes left at that moment. The countdown
            // shows that 10:00 and does not move while the block lasts.
            fur.status = "blocked";
            fur.dtBlocked = App.ServerNow.AddMinutes(-1);
            fur.dtEnd = fur.dtBlocked.Value.AddMinutes(10);
            var t = Open("fur").transport;
            // The condition is never true, so RunUntil runs to its limit of 1.5 and only lets time
            // pass.
            Program.RunUntil(() => false, 1.5f);
            Assert.Equal("10:00", t.progressText.text);
            Assert.False(t.button.interactable);
            // The roadblock icon hides the outposts window and opens the transport details, which
            // name who set the block.
            t.OnRoadblockIconClick();
            Assert.False(Window.Find("outposts").gameObject.activeSelf);
            var details = Find<TransportDetailsPage>("transportDetails");
            Assert.True(details.gameObject.activeSelf);
            Assert.Equal("Blocked by Black Bart", details.blockedBy.text);
        }

        [Fact]
        public void IncidentOverlaysHideAndClearOnClick()
        {
            // Only one incident overlay shows at a time, the razzia before the patrol. Clicking an
            // icon removes that incident, and reopening shows the next one until the list is
            // empty.
            Models.map.transports["gold"].policeIncidents.Add("razzia");
            var t = Open("gold").transport;
            Assert.True(t.razziaOverlay.activeSelf);
            Assert.False(t.patrolOverlay.activeSelf);
            t.OnRazziaIconClick();
            Assert.False(t.razziaOverlay.activeSelf);
            t = Open("gold").transport;
            Assert.True(t.patrolOverlay.activeSelf);
            t.OnPatrolIconClick();
            Assert.False(t.patrolOverlay.activeSelf);
            Assert.Empty(Models.map.transports["gold"].policeIncidents);
        }

        [Fact]
        public void AHiddenSectionStopsCounting()
        {
            var t = Open("gold").transport;
            // Once HideSilently hides the window, the countdown text stays as it was over 1.5 of
            // running.
            Window.HideSilently();
            string time = t.progressText.text;
            Program.RunUntil(() => false, 1.5f);
            Assert.Equal(time, t.progressText.text);
        }
    }
}
