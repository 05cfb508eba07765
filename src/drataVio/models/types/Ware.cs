/*
 * Holds an immutable bundle of five resource amounts, with arithmetic and comparisons over it. The
 * comparisons work per component, so <= and >= each hold only when every amount meets them, and
 * two bundles can fail both. The arithmetic operators return new instances and leave their
 * operands unchanged.
 */
using Newtonsoft.Json;
using System;

namespace drataVio.models.types
{
    public sealed class Ware
    {
        public readonly int money, fur, gold, wood, cattle;

        /// <summary>
        /// Json.NET matches these parameters to JSON properties by name, so an amount missing from
        /// the JSON becomes 0.
        /// </summary>
        [JsonConstructor]
        public Ware(int money, int fur, int gold, int wood, int cattle)
        {
            this.money = money;
            this.fur = fur;
            this.gold = gold;
            this.wood = wood;
            this.cattle = cattle;
        }

        // Copy constructor
        public Ware(Ware w)
            : this(w.money, w.fur, w.gold, w.wood, w.cattle)
        {
        }

        public Ware(int money)
            : this(money, 0, 0, 0, 0)
        {

        }

        public override bool Equals(object obj)
        {
            Ware w = obj as Ware;
            return w != null
                && w.money == money
                && w.fur == fur
                && w.gold == gold
                && w.wood == wood
                && w.cattle == cattle;
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with the field-wise Equals, since equal wares
            // always hash alike.
            return 0;
        }


        /// <summary>
        /// Looks up an amount by resource name such as "gold"; names are case-sensitive, and any
        /// other string throws.
        /// </summary>
        public int this[string res]
        {
            get
            {
                switch (res)
                {
                    case "money":
                        return money;
                    case "fur":
                        return fur;
                    case "gold":
                        return gold;
                    case "wood":
                        return wood;
                    case "cattle":
                        return cattle;
                    default:
                        throw new ArgumentException("resource type " + res + " invalid");
                }
            }
        }

        /// <summary>
        /// Example: (5,0,0,0,0) &lt;= (3,9,9,9,9) is false because money fails, and &gt;= is also
        /// false because fur fails.
        /// </summary>
        public static bool operator <=(Ware w1, Ware w2)
        {
            return w1.money <= w2.money
                && w1.fur <= w2.fur
                && w1.gold <= w2.gold
                && w1.wood <= w2.wood
                && w1.cattle <= w2.cattle;
        }

        public static bool operator >=(Ware w1, Ware w2)
        {
            return w1.money >= w2.money
                && w1.fur >= w2.fur
                && w1.gold >= w2.gold
                && w1.wood >= w2.wood
                && w1.cattle >= w2.cattle;
        }

        /// <summary>
        /// Scales every amount, for example (10,2,0,0,0) * 3 gives (30,6,0,0,0).
        /// </summary>
        public static Ware operator *(Ware w1, int scalar)
        {
            return new Ware(w1.money * scalar, w1.fur * scalar, w1.gold * scalar, w1.wood * scalar, w1.cattle * scalar);
        }

        public static Ware operator -(Ware w1, Ware w2)
        {
            return new Ware(w1.money - w2.money, w1.fur - w2.fur, w1.gold - w2.gold, w1.wood - w2.wood, w1.cattle - w2.cattle);
        }

        public static Ware operator -(Ware w)
        {
            return new Ware(-w.money, -w.fur, -w.gold, -w.wood, -w.cattle);
        }

    }
}
