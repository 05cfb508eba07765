using UnityEngine;
using UnityEngine.UI;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// Shows the reward of a claimed quest until it is closed.
    /// </summary>
    public class QuestRewardPopup : MonoBehaviour
    {
        public Image icon;
        public Text amount;

        public void Show(Constants.Quest.QuestReward reward)
        {
            icon.sprite = QuestReward.GetIcon(reward);
            amount.text = reward.amount.ToString(reward.amount == (int)reward.amount ? "N0" : "N1");
            gameObject.SetActive(true);
        }

        public void OnCloseClick()
        {
            gameObject.SetActive(false);
        }
    }
}
