/*
 * Checks the model types' own rules without a scene. Slot values go to and from JSON and order by
 * rank, Ware combines and compares its amounts, and I18n fills placeholders in texts.
 */
using System;
using drataVio.models;
using drataVio.models.types;
using Newtonsoft.Json;
using Xunit;

namespace Game.Tests
{
    public class ModelTypeTests
    {
        [Fact]
        public void SlotsTravelAsTheirNamesAndComeBackAsTheSameInstances()
        {
            // A slot is written as a bare JSON string of its name, and reading it back gives the
            // same instance, so slots can still be compared by reference after a round trip.
            Assert.Equal("\"clothes\"", JsonConvert.SerializeObject(Slot.clothes));
            foreach (var slot in new[] { Slot.bg, Slot.horse, Slot.avatar, Slot.clothes, Slot.head, Slot.beard, Slot.badge, Slot.stars, Slot.frame })
                Assert.Same(slot, JsonConvert.DeserializeObject<Slot>(JsonConvert.SerializeObject(slot)));
            // a name that is no slot is not read
            Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<Slot>("\"saddle\""));
            // JSON null is rejected too, rather than read as a null slot.
            Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<Slot>("null"));

            var item = JsonConvert.DeserializeObject<Constants.AvatarItem>("{\"id\": 5, \"slot\": \"head\"}");
            Assert.Same(Slot.head, item.slot);
        }

        [Fact]
        public void SlotsSortByTheirRank()
        {
            Assert.Equal(new[] { Slot.horse, Slot.clothes, Slot.head, Slot.beard, Slot.badge }, Slot.SORTED_SLOTS);
            Assert.True(Slot.horse.CompareTo(Slot.badge) < 0);
            Assert.Equal(0, Slot.avatar.CompareTo(Slot.horse));
            Assert.Equal(8, (int)Slot.frame);
            Assert.True(Slot.clothes.nonRemovable);
            Assert.False(Slot.head.nonRemovable);
        }

        [Fact]
        public void WaresCompareComponentWise()
        {
            var a = new Ware(5, 0, 0, 0, 0);
            var b = new Ware(3, 9, 0, 0, 0);
            // a is larger in the first amount (5 > 3) and b in the second (9 > 0), so neither
            // order holds, because every amount must agree.
            Assert.False(a <= b);
            Assert.False(a >= b);
            Assert.True(new Ware(3) <= a);
            Assert.True(a >= new Ware(a));
            // Arithmetic works amount by amount: (5-3, 0-9) gives (2, -9), and b * 2 doubles each
            // amount to (6, 18).
            Assert.Equal(new Ware(2, -9, 0, 0, 0), a - b);
            Assert.Equal(new Ware(-5, 0, 0, 0, 0), -a);
            Assert.Equal(new Ware(6, 18, 0, 0, 0), b * 2);
            // The indexer reads by ware name, with "fur" as the second amount. Names are
            // case-sensitive, so "Fur" throws.
            Assert.Equal(9, b["fur"]);
            Assert.Throws<ArgumentException>(() => b["Fur"]);
        }

        [Fact]
        public void TextsFillTheirPlaceholders()
        {
            var i18n = new I18n { { "hello", "Hello {name}, {name}! {n} new" } };
            // Every occurrence of a placeholder is filled, and a number such as 3 is written as
            // text. A key with no text comes back as the key itself.
            Assert.Equal("Hello Ann, Ann! 3 new", i18n.Get("hello", "name", "Ann", "n", 3));
            Assert.Equal("unknown.key", i18n.Get("unknown.key"));
        }
    }
}
