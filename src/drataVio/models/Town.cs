using System.Collections.Generic;
using System.Runtime.Serialization;

namespace drataVio.models
{
    /// <summary>
    /// The player's town: its buildings by key and the stock of each ware against its maximum.
    /// </summary>
    public class Town
    {
        public Dictionary<string, Building> buildings;
        public Dictionary<string, int> wares;
        public Dictionary<string, int> maxWares;

        /// <summary>
        /// Each building learns its key from the dictionary it was read into.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            foreach (KeyValuePair<string, Building> b in buildings)
            {
                b.Value.key = b.Key;
            }
        }

        public class Building
        {
            public string key;
            public int level;
            public int wares;
            public float primaryEffect;

            public string GetName()
            {
                return Models.i18n.Get("building." + key + ".name");
            }
        }
    }
}
