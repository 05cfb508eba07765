/*
 * One row of the scrolling transport history. SetData stores the entry's result and ware type,
 * then fills the result icon, amount, ware icon, localized message, date and outpost image. The
 * result string alone picks the icon, its rotation, the amount color and the sign.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using drataVio;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using scene;

namespace prefabs
{
    public class TransportEntry : InfiniteScroller<GetTransports.TransportEntry>.Entry
    {
        private static readonly Color _successColor = new Color32(235, 235, 235, 0xFF);
        private static readonly Color _failureColor = new Color32(195, 95, 95, 0xFF);

        private static readonly Quaternion _rotated = Quaternion.Euler(0, 180, 0);
        private static readonly Quaternion _nonRotated = Quaternion.identity;

        public Image resultIcon;
        public Text resultText;

        public Text amount;
        public Image wareIcon;

        public Text dt;

        public Image stateIcon;

        public Sprite returnIcon;
        public Sprite razziaIcon;
        public Sprite patrolIcon;
        public Sprite blockIcon;
        public Sprite robberyIcon;

        private GetTransports.TransportEntry _data;

        private String _result;
        private String _type;

        public override void SetData(GetTransports.TransportEntry data)
        {
            _data = data;
            _result = _data.result;
            _type = _data.wareType;

            SetResultIcon();
            SetAmount();
            SetWareIcon();
            SetMessage();
            SetDate();
            SetStateIcon();
        }

        private void SetResultIcon()
        {
            // Any result not named here falls through to the razzia icon, except "patrol".
            if (_result == "arrival")
                resultIcon.sprite = ResourceHolder.buildingIconsNamed[_type + "Transport"];
            else if (_result == "unload")
                resultIcon.sprite = ResourceHolder.buildingIconsNamed[_type + "Depot"];
            else if (_result == "return")
                resultIcon.sprite = returnIcon;
            else if (_result == "block" || _result == "unblock")
                resultIcon.sprite = blockIcon;
            else if (_result == "robbery")
                resultIcon.sprite = robberyIcon;
            else
                resultIcon.sprite = _result == "patrol" ? patrolIcon : razziaIcon;

            // Arrival and return icons are turned 180 degrees about the Y axis. Every other result
            // resets the rotation, so a rotation from an earlier SetData on the same entry does
            // not remain.
            resultIcon.transform.rotation = (_result == "arrival" || _result == "return") ? _rotated : _nonRotated;
        }

        private void SetAmount()
        {
            // Block uses the failure color but no minus sign. Razzia, patrol and robbery get both,
            // so a robbery of 250 shows "-250".
            amount.color = (_result == "razzia" || _result == "patrol" || _result == "block" || _result == "robbery") ? _failureColor : _successColor;
            amount.text = (_result == "razzia" || _result == "patrol" || _result == "robbery" ? "-" : String.Empty) + _data.amount;
        }

        private void SetMessage()
        {
            resultText.text = Models.i18n.Get("outpost.list.result." + _result);
        }

        private void SetDate()
        {
            dt.text = Utilities.GetNaturalTime(_data.dt.ToLocalTime(), true);
        }

        private void SetWareIcon()
        {
            wareIcon.sprite = ResourceHolder.resourcesNamed[_type];
        }

        private void SetStateIcon()
        {
            // A razzia shows map image 0. Other results show the outpost the ware's transport is
            // assigned to now, not at the time of the entry.
            if (_result == "razzia")
                stateIcon.sprite = ResourceHolder.mapImagesNamed[0];
            else
                stateIcon.sprite = ResourceHolder.mapImagesNamed[Models.map.transports[_type].outpostID];
        }
    }
}
