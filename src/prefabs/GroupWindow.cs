using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// A group's page: its name and logo.
    /// </summary>
    public class GroupWindow : FullscreenWindow
    {
        public Text groupName;
        public Logo logo;

        public void SetData(Group group)
        {
            groupName.text = group.name;
            logo.SetData(group);
        }
    }
}
