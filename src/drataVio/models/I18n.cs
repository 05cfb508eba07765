using System;
using System.Collections.Generic;

namespace drataVio.models
{
    /// <summary>
    /// The texts by key, as the server sends them (a JSON object of key -> text).
    /// </summary>
    public class I18n : Dictionary<string, string>
    {
        /// <summary>
        /// The text of key with each "{name}" replaced by its value (pairs: name, value, ...);
        /// an unknown key gives the key itself.
        /// </summary>
        public string Get(string key, params object[] nameValuePairs)
        {
            string text;
            if (!TryGetValue(key, out text))
            {
                return key;
            }
            for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
            {
                text = text.Replace("{" + nameValuePairs[i] + "}", Convert.ToString(nameValuePairs[i + 1]));
            }
            return text;
        }
    }
}
