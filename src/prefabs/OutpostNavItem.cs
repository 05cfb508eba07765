using UnityEngine;
using UnityEngine.UI;
using drataVio.core;

namespace prefabs
{
    /// <summary>
    /// One tab of the outposts window; its tag is the ware type it shows, or "reports".
    /// </summary>
    public class OutpostNavItem : MonoBehaviour
    {
        public OutpostsPageController page;
        public Image selectedMark;

        public void Init(string currentType)
        {
            SetState(CompareTag(currentType));
        }

        public void SetState(bool selected)
        {
            selectedMark.SetActive(selected);
        }

        public void OnClick()
        {
            page.OnNavItemClick(tag);
        }
    }
}
