/*
 * Defines nine slot singletons, built in the static constructor, and converts each to and from its
 * name in JSON through the nested converter. Each slot gets an image order from its place in the
 * full list. Five slots also get a separate order, used by CompareTo and exposed as SORTED_SLOTS.
 * Equality is by reference, so reading JSON must hand back the existing singletons, which ByName
 * does.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

namespace drataVio.models.types
{
    [JsonConverter(typeof(Converter))]
    public sealed class Slot : IEquatable<Slot>, IComparable<Slot>
    {
        public static readonly Slot bg, horse, avatar, clothes, head, beard, badge, stars, frame;
        public static readonly Slot[] SORTED_SLOTS;

        static Slot()
        {
            bg = new Slot {name = "bg"};
            horse = new Slot {name = "horse"};
            avatar = new Slot {name = "avatar"};
            clothes = new Slot {name = "clothes"};
            head = new Slot {name = "head"};
            beard = new Slot {name = "beard"};
            badge = new Slot {name = "badge"};
            stars = new Slot {name = "stars"};
            frame = new Slot {name = "frame"};

            Slot[] slots = {bg, horse, avatar, clothes, head, beard, badge, stars, frame};
            Slot[] sortedSlots = {horse, clothes, head, beard, badge};
            Slot[] slotsNonRemovable = {horse, avatar, clothes};

            // assign imageSort
            for (int i = 0; i < slots.Length; i++)
            {
                // imageSort follows the slots array, for example bg is 0 and frame is 8; the
                // implicit int conversion and GetHashCode both return it.
                slots[i].imageSort = i;
            }

            for (int i = 0; i < sortedSlots.Length; i++)
            {
                // Slots not in sortedSlots keep sort at 0, so CompareTo ranks them equal with
                // horse.
                sortedSlots[i].sort = i;
            }

            for (int i = 0; i < slotsNonRemovable.Length; i++)
            {
                slotsNonRemovable[i].nonRemovable = true;
            }

            SORTED_SLOTS = sortedSlots;
        }

        private string name { get; set; }

        private int imageSort { get; set; }

        private int sort { get; set; }

        public bool nonRemovable { get; private set; }

        /// <summary>
        /// Lets a slot stand directly for an int, such as an index, yielding its imageSort.
        /// </summary>
        public static implicit operator int(Slot slot)
        {
            return slot.imageSort;
        }

        // IEquatable<Slot>
        public bool Equals(Slot other)
        {
            // Both Equals overloads compare references, so only the same static instance counts as
            // equal.
            return this == other;
        }

        // IComparable
        public int CompareTo(Slot other)
        {
            // With sort values from 0 to 4 the difference is small, and its sign gives the order,
            // for example head (2) against horse (0) gives 2.
            return this.sort - other.sort;
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return imageSort;
        }

        public sealed class Converter : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue((value as Slot).name);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                JsonSerializer serializer)
            {
                // reader.Value holds the current token's value, so a null or non-string token,
                // such as a number, fails this check.
                string name = reader.Value as string;
                if (name == null)
                    throw new ArgumentException("slot must not be null");
                return ByName(name);
            }

            private static Slot ByName(string name)
            {
                switch (name)
                {
                    case "bg":
                        return Slot.bg;
                    case "horse":
                        return Slot.horse;
                    case "avatar":
                        return Slot.avatar;
                    case "clothes":
                        return Slot.clothes;
                    case "head":
                        return Slot.head;
                    case "beard":
                        return Slot.beard;
                    case "badge":
                        return Slot.badge;
                    case "stars":
                        return Slot.stars;
                    case "frame":
                        return Slot.frame;
                    default:
                        throw new ArgumentException("no slot for name = " + name);
                }
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof (Slot);
            }
        }
    }
}
