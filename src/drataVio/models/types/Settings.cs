/*
 * Keeps one named on/off setting per static instance, each registered by name in a shared
 * dictionary. Every instance subscribes to user change events in its constructor, so its cached
 * value follows Models.user.settings, and Changed fires only when that value actually flips.
 * SetValue leaves the cache alone: it sends a ModifyUserSystem action, and the new value arrives
 * later through the user change event. SaveLocally writes to DataStore under the
 * "settings."-prefixed key, apart from that path.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using drataVio.core;
using drataVio.core.actions;

namespace drataVio.models.types
{
    public class Settings
    {
        public delegate void SettingChanged(bool isEnabled);

        public const string VERSION_NAME = "settings.version";

        /// <summary>
        /// Static initializers run in text order, so this registry must be declared before the
        /// instances whose constructors fill it.
        /// </summary>
        public static readonly Dictionary<string, Settings> instance = new Dictionary<string, Settings>();

        public static readonly Settings MUSIC = new Settings("music");
        public static readonly Settings SOUND = new Settings("sound");
        public static readonly Settings AMBIENCE = new Settings("ambience");
        public static readonly Settings BUILDING_LEVEL = new Settings("buildingLevel");
        public static readonly Settings PUSH_MESSAGES = new Settings("pushMessages");
        public static readonly Settings FRIENDLIST = new Settings("friendlist");
        public static readonly Settings INFO_OVERLAY = new Settings("info");
        public static readonly Settings CHAT_GLOBAL = new Settings("chat_global");
        public static readonly Settings QUEST_TRACKING = new Settings("questTracking");
        private readonly string _name;

        private bool _value;

        private Settings(string name)
        {
            this._name = name;
            this._value = false;
            ChangeEventSource<User>.Changed += this.UserChanged;
            instance[name] = this;
        }

        public event SettingChanged Changed;

        public string dataStoreName
        {
            get { return "settings." + this._name; }
        }

        public override string ToString()
        {
            return this._name;
        }

        public void ToggleValue()
        {
            this.SetValue(!this._value);
        }

        public void SetValue(bool value)
        {
            if (Models.user == null)
            {
                throw new InvalidOperationException("user model not available");
            }

            // The cache changes only in UserChanged, so repeated toggles made before the user
            // model updates all request the same value.
            if (value == this._value)
            {
                return;
            }


            new ModifyUserSystem(this._name, value ? "1" : "0").Run();
        }

        public bool IsEnabled()
        {
            return this._value;
        }

        private void UserChanged()
        {
            bool isEnabled;

            // A missing key leaves isEnabled false, so a setting absent from the user model reads
            // as disabled.
            Models.user.settings.TryGetValue(this._name, out isEnabled);

            if (isEnabled != this._value)
            {
                this._value = isEnabled;
                if (this.Changed != null)
                {
                    this.Changed(this._value);
                }
            }
        }

        public void SaveLocally(bool val)
        {
            DataStore.SetInt(this.dataStoreName, val ? 1 : 0);
        }

        public void SaveLocally(int val)
        {
            DataStore.SetInt(this.dataStoreName, val);
        }
    }
}
