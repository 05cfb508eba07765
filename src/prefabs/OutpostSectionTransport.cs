/*
 * Renders the transport panel for one trade ware on the outpost page and carries out its single
 * action button. Refresh looks up the depot, transport and shop building keys for the section's
 * ware type (_type), reads that ware's transport record, and passes it to steps that set the
 * message, progress line, direction arrows, incident overlays and button. SetProgress owns the
 * section's only countdown timer: it removes any earlier one before it may register a new one that
 * calls ProgressTick, and OnDisable removes it again. OnButtonClick reads the transport again and,
 * depending on its state, starts it, unloads it or offers to finish it for coins.
 */
using UnityEngine;
using UnityEngine.UI;

using drataVio;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using scene;
using scene.audio;

namespace prefabs
{
    public class OutpostSectionTransport : AOutpostSection
    {
        /// <summary>
        /// Gold marks the finish-for-coins button of a moving transport, green a start or unload
        /// button, and grey a disabled one. Blue is the progress background while moving, and
        /// transparent hides that background.
        /// </summary>
        private static readonly Color _gold = new Color32(222, 136, 00, 0xFF);
        private static readonly Color _green = new Color32(00, 170, 61, 0xFF);
        private static readonly Color _grey = new Color32(135, 135, 135, 0xFF);
        private static readonly Color _blue = new Color32(01, 173, 239, 0xFF);
        private static readonly Color _transparent = new Color32(255, 255, 255, 00);

        public Text transportMessage;
        public Image outpostState;
        public Text progressText;
        public Image progressBg;
        public GameObject toDistrict;
        public GameObject toOutpost;
        public Button button;
        public Text buttonCaption;

        public GameObject roadblockOverlay;
        public GameObject razziaOverlay;
        public GameObject patrolOverlay;

        /// <summary>
        /// Handle of the countdown registered by SetProgress, or null when none runs; ClearTimer
        /// resets it.
        /// </summary>
        private TimerController.Timer _timer;

        /// <summary>
        /// Building keys for the current ware type, set at the start of Refresh. Until the first
        /// Refresh they are null, and the Models.town.buildings lookups below depend on them.
        /// </summary>
        private string _depot;
        private string _transport;
        private string _shop;

        private void OnDisable()
        {
            ClearTimer();
        }

        /// <summary>
        /// The three keys must be resolved before the helper calls, because SetMessageText and
        /// AdjustButton index the town's buildings with them.
        /// </summary>
        public override void Refresh()
        {
            _depot = WARETYPE_TO_DEPOT[_type];
            _transport = WARETYPE_TO_TRANSPORT[_type];
            _shop = WARETYPE_TO_SHOP[_type];

            Map.Transport data = Models.map.transports[_type];

            outpostState.sprite = ResourceHolder.mapImagesNamed[data.outpostID];

            SetMessageText(data);
            SetProgress(data);
            SetDirection(data);
            AdjustStatus(data);
            AdjustButton(data);
        }

        /// <summary>
        /// Before departure, the amount shown is what a start would carry: the smaller of the depot
        /// stock and the transport building's primary effect. For example, 1,200 wares and an
        /// effect of 500 give 500.
        /// </summary>
        private void SetMessageText(Map.Transport transport)
        {
            int wares = Models.town.buildings[_depot].wares;
            float effect = Models.town.buildings[_transport].primaryEffect;
            float amount = Mathf.Min(wares, effect);
            string outpostName = Models.con.outposts[transport.outpostID].name;

            // Once an end time exists, the transport already holds its load, so its own amount
            // replaces the estimate.
            if (transport.dtEnd != null)
            {
                amount = transport.amount;
            }

            transportMessage.text = Models.i18n.Get("outpost.transport.message." + transport.status, "tradeWare", Models.i18n.Get("outpost.tradeWare." + _type, "num", amount.ToString("N0").Color("#01ADEF")), "targetBuilding", Models.i18n.Get("outpost.targetBuilding." + _type, "building", Models.town.buildings[_shop].GetName().Color("#00AA3D")), "state", outpostName.Color("#01ADEF"));
        }

        /// <summary>
        /// Can be called repeatedly; it only deregisters when a handle is held.
        /// </summary>
        private void ClearTimer()
        {
            if (_timer != null)
            {
                TimerController.DeregisterTimer(_timer);
                _timer = null;
            }
        }

        /// <summary>
        /// Clearing first means repeated Refresh calls never leave more than one timer ticking for
        /// this section.
        /// </summary>
        private void SetProgress(Map.Transport transport)
        {
            ClearTimer();

            if (transport.IsMoving())
            {
                progressBg.color = _blue;
                progressText.fontStyle = FontStyle.Bold;
            }
            else
            {
                progressBg.color = _transparent;
                progressText.fontStyle = FontStyle.Normal;
            }

            // A blocked transport gets a fixed value and no timer, so the shown time stays still.
            // For example, an end of 12:10 and a block at 12:04 show 360 seconds.
            if (transport.IsBlocked())
            {
                // freeze remaining time
                double remaining = (transport.dtEnd.Value - transport.dtBlocked.Value).TotalSeconds;
                ProgressTick(remaining);
            }
            else if (transport.IsLoading())
            {
                // display max duration of outpost
                progressText.text = Models.i18n.Get("outpost.transport.progress.maxDuration", "duration", Utilities.FormatTime(Models.con.outposts[transport.outpostID].duration));
            }
            else if (transport.IsUnloading())
            {
                // display units being unloaded
                progressText.text = Models.i18n.Get("outpost.tradeWare." + _type, "num", transport.amount.ToString("N0"));
            }
            else
            {
                // start timer but also do a tick
                double remaining = (transport.dtEnd.Value - App.ServerNow).TotalSeconds;
                // One immediate tick fills the text and caption before the first timer callback.
                ProgressTick(remaining);

                // RegisterTimer gets the end time, ProgressTick as the callback, and 1. The handle
                // is kept so ClearTimer can deregister it.
                _timer = TimerController.RegisterTimer(transport.dtEnd.Value, ProgressTick, 1);
            }
        }

        /// <summary>
        /// Text is written only when it changes. The coin caption is also set here, and for a
        /// moving transport AdjustButton leaves the caption to this method. For a blocked
        /// transport, AdjustButton runs after SetProgress and replaces this caption with the
        /// blocked text.
        /// </summary>
        private void ProgressTick(double remaining)
        {
            string time = Utilities.FormatTime(remaining);
            if (time != progressText.text) progressText.text = time;

            string caption = Models.i18n.Get("outpost.transport.complete", "coins", BuyAndStart.GetCoinsForTime(remaining));
            if (caption != buttonCaption.text) buttonCaption.text = caption;
        }

        /// <summary>
        /// Shows the outbound arrow while active and the return arrow while returning; in other
        /// states both are hidden.
        /// </summary>
        private void SetDirection(Map.Transport transport)
        {
            toDistrict.SetActive(transport.IsActive());
            toOutpost.SetActive(transport.IsReturn());
        }

        /// <summary>
        /// All overlays are reset first, then at most one is shown. A roadblock wins over a razzia,
        /// and a razzia wins over a patrol.
        /// </summary>
        private void AdjustStatus(Map.Transport transport)
        {
            roadblockOverlay.SetActive(false);
            razziaOverlay.SetActive(false);
            patrolOverlay.SetActive(false);

            if (transport.IsBlocked())
            {
                roadblockOverlay.SetActive(true);
            }
            else if (transport.HasPoliceIncident("razzia"))
            {
                razziaOverlay.SetActive(true);
            }
            else if (transport.HasPoliceIncident("patrol"))
            {
                patrolOverlay.SetActive(true);
            }
        }

        /// <summary>
        /// The branches are checked in the order loading, unloading, blocked, moving. In a state
        /// that matches none of them, the button keeps whatever color, caption and interactivity it
        /// had.
        /// </summary>
        private void AdjustButton(Map.Transport transport)
        {
            if (transport.IsLoading())
            {
                if (transport.IsOutpostBeingRobbed())
                {
                    button.image.color = _grey;
                    buttonCaption.text = Models.i18n.Get("outpost.transport.start");
                    button.interactable = false;
                }
                else
                {
                    button.image.color = _green;
                    buttonCaption.text = Models.i18n.Get("outpost.transport.start");
                    // Starting needs a built transport building (level above 0) and at least one
                    // ware in the depot.
                    button.interactable = Models.town.buildings[_transport].level > 0 && Models.town.buildings[_depot].wares > 0;
                }
            }
            else if (transport.IsUnloading())
            {
                button.image.color = _green;
                buttonCaption.text = Models.i18n.Get("outpost.transport.unload");
                // Unloading is only possible while the transport holds wares.
                button.interactable = transport.amount > 0;
            }
            else if (transport.IsBlocked())
            {
                button.image.color = _grey;
                buttonCaption.text = Models.i18n.Get("outpost.transport.blocked");
                button.interactable = false;
            }
            else if (transport.IsMoving())
            {
                button.image.color = _gold;

                // Clickable only while time remains; the caption comes from ProgressTick.
                double remaining = (transport.dtEnd.Value - App.ServerNow).TotalSeconds;
                button.interactable = remaining > 0;
            }
        }

        public void OnButtonClick()
        {
            // The transport is read again here because its state may have changed since the last
            // Refresh.
            Map.Transport transport = Models.map.transports[_type];

            if (transport.IsLoading())
            {
                Sound.BUTTON.Play();

                new StartTransport(new ActionButton(button), _type).Run();
            }
            else if (transport.IsUnloading())
            {
                // prevent loading when depot is full
                int wares = Models.town.wares[_type];

                // When town stock is already at its cap, the dialog is shown and no unload request
                // is sent.
                if (wares >= Models.town.maxWares[_type])
                {
                    Dialog.Ok(Models.i18n.Get("town.storage.full.title"), Models.i18n.Get("town.storage.full.text", "resourcename", Models.i18n.Get(_type)));
                    return;
                }

                // pass amount before unload because the server
                //  might change it (restrict to max)
                int toUnload = transport.amount;

                new UnloadTransport(_type).Run(_ =>
                {
                    Sound.TRANSFER_WARES.Play();
                    
                    // show alert if transport still contains wares = all could not be unloaded and transports
                    //  actually have to wait
                    if (Models.map.transports[_type].amount > 0)
                    {
                        ShowStorageFullMessage(Models.town.wares[_type] - wares, toUnload, _type);
                    }
                });
            }
            else if (transport.IsMoving())
            {
                // The coin price is worked out from the seconds left at the moment of the click,
                // and ConfirmBuy is handed the matching FinishTransport action.
                double remaining = (transport.dtEnd.Value - App.ServerNow).TotalSeconds;
                int coins = BuyAndStart.GetCoinsForTime(remaining);

                Dialog.ConfirmBuy(coins, new FinishTransport(new ActionButton(button), transport, coins));
            }
        }

        #region Additional buttons

        public void OnRoadblockIconClick()
        {
            // The details page opens only if a sector exists for the transport's outpost; the
            // fullscreen view is hidden first.
            Map.TransportSector sector = Models.map.TransportSectorOrDefault(Models.map.transports[_type].outpostID);

            if (sector != null)
            {
                Fullscreen.Hide();
                Window.Show<TransportDetailsPage>("transportDetails", p => p.SetData(sector));
            }
        }

        public void OnRazziaIconClick()
        {
            // The overlay is hidden at once, and the incident is cleared on the transport model so
            // the next AdjustStatus does not show it again.
            razziaOverlay.SetActive(false);

            Models.map.transports[_type].ClearPoliceIncident("razzia");
        }

        public void OnPatrolIconClick()
        {
            patrolOverlay.SetActive(false);

            Models.map.transports[_type].ClearPoliceIncident("patrol");
        }

        /// <summary>
        /// OnButtonClick passes the amount actually stored as wares and the load before unloading
        /// as maxWares. The depot type text uses the name of the ware's shop building.
        /// </summary>
        public static void ShowStorageFullMessage(int wares, int maxWares, string wareType)
        {
            Dialog.Ok(Models.i18n.Get("town.storage.full.title"), Models.i18n.Get("outpost.unload.partial", "wares", wares.ToString("N0"), "maxWares", maxWares.ToString("N0"), "wareType", Models.i18n.Get(wareType), "depotType", Models.i18n.Get("building." + AOutpostSection.WARETYPE_TO_SHOP[wareType] + ".name")));
        }

        #endregion
    }
}
