using System;
using System.Collections.Generic;
using System.Linq;
using drataVio.core;

namespace drataVio.models
{
    /// <summary>
    /// The models the server sent last; Update takes those of an answer and tells the listeners.
    /// </summary>
    public static class Models
    {
        [Flags]
        public enum Types
        {
            user = 1,
            town = 2,
            map = 4,
            wares = 8,
            group = 16,
            all = 32
        }

        public static User user;
        public static Town town;
        public static Map map;
        public static Group group;
        public static Constants con;
        public static I18n i18n;

        private static readonly Dictionary<Action, Types> _listeners = new Dictionary<Action, Types>();

        /// <summary>
        /// Calls the listener at once when the models are loaded, then on each change of the given types.
        /// </summary>
        public static void AddListener(Types types, Action listener)
        {
            _listeners[listener] = types;
            if (user != null)
            {
                listener();
            }
        }

        public static void RemoveListener(Action listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>
        /// All models of the answer are stored before the first event, so handlers see them together;
        /// an answer with constants (the load) counts as a change of all.
        /// </summary>
        public static void Update(DefaultResult result)
        {
            Types changed = 0;
            if (result.con != null)
            {
                con = result.con;
                changed |= Types.all;
            }
            if (result.i18n != null)
            {
                i18n = result.i18n;
            }
            user = result.user ?? user;
            town = result.town ?? town;
            map = result.map ?? map;
            group = result.group ?? group;

            if (result.user != null)
            {
                changed |= Types.user;
                ChangeEventSource<User>.Raise();
            }
            if (result.town != null)
            {
                changed |= Types.town | Types.wares;
                ChangeEventSource<Town>.Raise();
            }
            if (result.map != null)
            {
                changed |= Types.map;
                ChangeEventSource<Map>.Raise();
            }
            if (result.group != null)
            {
                changed |= Types.group;
                ChangeEventSource<Group>.Raise();
            }

            foreach (KeyValuePair<Action, Types> l in _listeners.ToArray())
            {
                if ((l.Value & changed) != 0)
                {
                    l.Key();
                }
            }
        }
    }
}
