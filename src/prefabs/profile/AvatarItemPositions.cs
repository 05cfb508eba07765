using UnityEngine;

namespace prefabs.profile
{
    /// <summary>
    /// Where each slot's image sits on the horse, for a rider of each sex.
    /// </summary>
    public class AvatarItemPositions
    {
        public static readonly AvatarItemPositions male = new AvatarItemPositions
        {
            horse = new Vector2(0, -40), avatar = new Vector2(0, 20), clothes = new Vector2(0, 15),
            head = new Vector2(0, 60), beard = new Vector2(0, 48), badge = new Vector2(12, 20)
        };

        public static readonly AvatarItemPositions female = new AvatarItemPositions
        {
            horse = new Vector2(0, -40), avatar = new Vector2(0, 18), clothes = new Vector2(0, 12),
            head = new Vector2(0, 56), beard = new Vector2(0, 44), badge = new Vector2(10, 16)
        };

        public Vector2 horse, avatar, clothes, head, beard, badge;
    }
}
