/*
 * Loads sprites from Resources on every access and caches nothing. Each Lookup joins its folder, a
 * slash and the key's string form into a path. For example, avatarItemsNamed[12] loads
 * "avatarItems/12" and logosNamed["x"] loads "logos/x". Resources.Load returns null when no sprite
 * exists at that path, so callers receive null for an unknown key rather than an exception. Int
 * and string keys differ only in how they are turned into text.
 */
using UnityEngine;

namespace scene
{
    /// <summary>
    /// The game's sprites by name, each set in its own folder of the resources.
    /// </summary>
    public static class ResourceHolder
    {
        public static readonly Lookup<int> mapImagesNamed = new Lookup<int>("map");
        public static readonly Lookup<string> resourcesNamed = new Lookup<string>("resources");
        public static readonly Lookup<string> questRewardsNamed = new Lookup<string>("questRewards");
        public static readonly Lookup<string> buildingIconsNamed = new Lookup<string>("buildingIcons");
        public static readonly Lookup<string> durationIconsNamed = new Lookup<string>("durationIcons");
        public static readonly Lookup<int> avatarItemsNamed = new Lookup<int>("avatarItems");
        public static readonly Lookup<int> achievementsNamed = new Lookup<int>("achievements");
        public static readonly Lookup<int> questsNamed = new Lookup<int>("quests");
        public static readonly Lookup<int> ranksNamed = new Lookup<int>("ranks");
        public static readonly Lookup<string> logosNamed = new Lookup<string>("logos");

        public static Sprite emptySprite
        {
            // Loaded again on every read rather than kept in a field.
            get { return Resources.Load<Sprite>("empty"); }
        }

        public class Lookup<TKey>
        {
            private readonly string _folder;

            public Lookup(string folder)
            {
                _folder = folder;
            }

            public Sprite this[TKey key]
            {
                // The key is turned into text by string concatenation, so it must match the
                // asset's file name exactly, including case.
                get { return Resources.Load<Sprite>(_folder + "/" + key); }
            }
        }
    }
}
