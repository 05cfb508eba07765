/*
 * Opens the "group" window and passes it the given group through SetData.
 */
using prefabs;

namespace drataVio.models.profiles
{
    public static class GroupHelpers
    {
        public static void DisplayProfile(Group group)
        {
            Window.Show<GroupWindow>("group", w => w.SetData(group));
        }
    }
}
