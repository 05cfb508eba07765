/*
 * Scrolls achievements two per row; ToRows turns a flat array into those rows.
 */
using UnityEngine;
using UnityEngine.UI;

using static drataVio.models.Constants;

namespace prefabs.profile
{
    public class AchievementScroller : InfiniteScroller<AchievementScroller.Row> {

        public struct Row
        {
            public readonly Achievement left;
            public readonly Achievement right;

            public Row(Achievement left, Achievement right)
            {
                this.left = left;
                this.right = right;
            }
        }

        /// <summary>
        /// The row count is half the length, rounded up, and consecutive items are paired. For
        /// example, 5 achievements give (0,1), (2,3), (4,null), and an empty array gives no rows.
        /// </summary>
        public static Row[] ToRows(Achievement[] acvs)
        {
            Row[] matrix = new Row[(acvs.Length + 1) / 2];

            for (int i = 0, j = acvs.Length / 2, k = 0; i < j; i++, k += 2)
            {
                matrix[i] = new Row(acvs[k], acvs[k + 1]);
            }

            if (acvs.Length % 2 == 1)
            {
                matrix[matrix.Length - 1] = new Row(acvs[acvs.Length - 1], null);
            }

            return matrix;
        }
    }
}
