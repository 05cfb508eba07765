/*
 * Fullscreen outpost page that switches between one trade ware's sections and a reports list. The
 * selection lives in _currentType: SetType or a nav click changes it, and Refresh rebuilds the
 * header, nav highlight and sections from it. While enabled, the page listens for model changes
 * and reruns Refresh on each one. A type found among the configured trade wares gets the
 * transport, sell and buildings sections, or the locked hint if no outpost is assigned; any other
 * type shows the reports.
 */
using UnityEngine;
using UnityEngine.UI;

using prefabs;
using drataVio;
using drataVio.core;
using drataVio.models;
using scene.audio;

namespace prefabs
{
    public class OutpostsPageController : FullscreenWindow
    {
        public Text header;

        public OutpostNavItem[] navItems;
        public GameObject transportAndSell;
        public OutpostSectionTransport transport;
        public OutpostSectionSell sell;
        public OutpostSectionBuildings buildings;
        public OutpostSectionList reports;
        public OutpostSectionHint lockedPane;

        /// <summary>
        /// Awake hands this starting value to every nav item's Init, so a SetType call after Awake
        /// does not reach Init.
        /// </summary>
        private string _currentType = "fur";

        private void OnEnable()
        {
            Models.AddListener(Models.Types.town | Models.Types.map | Models.Types.wares | Models.Types.all, Refresh);
        }

        private void OnDisable()
        {
            Models.RemoveListener(Refresh);
        }

        private void Awake()
        {
            foreach (OutpostNavItem item in navItems)
            {
                item.Init(_currentType);
            }
        }

        /// <summary>
        /// Only stores the type; the display changes on the next Refresh.
        /// </summary>
        public void SetType(string type)
        {
            _currentType = type;
        }

        private void Refresh()
        {
            PrepareHeader();
            PrepareNavigation();

            if (Models.con.tradeWares.ContainsKey(_currentType))
            {
                PrepareSections();
            }
            else
            {
                PrepareReports();
            }
        }

        /// <summary>
        /// The transport and sell block is switched on first and switched off again when the ware
        /// has no assigned outpost.
        /// </summary>
        private void PrepareSections()
        {
            transportAndSell.SetActive(true);
            reports.Disable();

            if (Models.map.IsOutpostAssigned(_currentType))
            {
                transport.Prepare(_currentType);
                sell.Prepare(_currentType);
                buildings.Prepare(_currentType);
                lockedPane.Disable();
            }
            else
            {
                transportAndSell.SetActive(false);
                buildings.Disable();
                lockedPane.Prepare(_currentType);
            }
        }

        private void PrepareReports()
        {
            transportAndSell.SetActive(false);
            buildings.Disable();
            lockedPane.Disable();
            reports.Prepare(string.Empty);
        }

        private void PrepareOutpostHeader()
        {
            string ware = Models.i18n.Get("outpost.title." + _currentType).Bold().Size(50);
            // Uses the outpost of an existing transport for this ware; otherwise the header names
            // the next outpost to be assigned.
            int outpostID = Models.map.transports.ContainsKey(_currentType) ? Models.map.transports[_currentType].outpostID : Models.map.GetNextOutpostID();
            string loc = Models.i18n.Get("map.region." + outpostID).Color("#01ADEF").Bold();
            header.text = Models.i18n.Get("outpost.title", "ware", ware, "origin", loc).Size(40);
        }

        private void PrepareReportsHeader()
        {
            header.text = Models.i18n.Get("outpost.title.reports");
        }

        private void PrepareHeader()
        {
            // Only the exact string "reports" gets the reports header. Refresh, however, decides
            // between sections and reports by membership in tradeWares.
            if (_currentType == "reports")
            {
                PrepareReportsHeader();
            }
            else
            {
                PrepareOutpostHeader();
            }
        }

        private void PrepareNavigation()
        {
            foreach (var item in navItems)
            {
                // A nav item is highlighted when its tag equals the current type.
                item.SetState(item.CompareTag(_currentType));
            }
        }

        public void OnNavItemClick(string type)
        {
            Sound.BUTTON.Play();
            _currentType = type;
            Refresh();
        }
    }
}
