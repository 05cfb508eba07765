/*
 * Fills one achievement card from the configured achievement and the user's record for it, if
 * there is one. With a record it shows the date, description, score, reward and progress of the
 * reached stage. Without one it shows stage 0 values and dims the card. The reward box appears
 * only when the reward is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

using drataVio.core.actions;
using drataVio.models;
using static drataVio.models.Constants;

namespace prefabs.profile
{
    public class AchievementEntity : MonoBehaviour {

        /// <summary>
        /// Display modes read by SetDisplayMode to pick the card's alpha.
        /// </summary>
        private const int ACV_LOCKED = 0;
        private const int ACV_UNLOCKED = 1;

        public GameObject _content;

        public Image _imgAchievement;
        public Text _textTitle;
        public Text _textDate;
        public Text _textDescription;

        public GameObject _rewardContainer;
        public Image _imgReward;
        public Text _textRewardVal;
        public Text _textRewardScore;

        public Slider _progress;
        public Text _textProgress;

        public void SetData(Achievement conAcv)
        {
            _textTitle.text = conAcv.GetTitle();
            _imgAchievement.sprite = conAcv.GetIcon();
            int rewardVal;

            User.UserAchievement userAcv;
            if (Models.user.achievements.TryGetValue(conAcv.acvID, out userAcv))
            {
                // start with static part
                _textDate.text = userAcv.dtDone.HasValue ? userAcv.dtDone.Value.ToLocalTime().ToString("d") : string.Empty;
                _textRewardScore.text = conAcv.GetScoreText(userAcv.stage);
                rewardVal = conAcv.GetReward(userAcv.stage);

                // Progress and required both at 0 on a finished achievement mark its final stage.
                // The bar is then full, and the text shows the threshold stored at the stage
                // index.
                if (userAcv.dtDone.HasValue && userAcv.progress == 0 && userAcv.required == 0)
                {
                    // last stage of achievement has been reached - show last stage as text and complete progress
                    _textDescription.text = conAcv.GetDescription(userAcv.stage + 1);
                    _progress.maxValue = 1;
                    _progress.value = 1;
                    _textProgress.text = conAcv.stages[userAcv.stage].ToString("N0");
                }
                else
                {
                    _textDescription.text = conAcv.GetDescription(userAcv.stage);

                    // The bar counts from the stage offset. For example, progress 75, required 100
                    // and offset 50 give a bar of 25 out of 50 with the text "75 / 100".
                    int value = userAcv.progress - userAcv.offset;
                    int required = userAcv.required - userAcv.offset;

                    _progress.maxValue = required;
                    _progress.value = value;
                    _textProgress.text = userAcv.progress.ToString("N0") + " / " + userAcv.required.ToString("N0");   
                }
            }
            else
            {
                // display default values for non-unlocked achievement
                _textDate.text = string.Empty;
                _textDescription.text = conAcv.GetDescription(0);
                _textRewardScore.text = conAcv.GetScoreText(0);
                rewardVal = conAcv.GetReward(0);

                // A locked card gets an empty bar and the first stage threshold as its target.
                _progress.maxValue = 1;
                _progress.value = 0;
                _textProgress.text = "0 / " + conAcv.stages[0].ToString("N0");
            }

            if (rewardVal > 0)
            {
                _textRewardVal.text = rewardVal.ToString("N0");
                _rewardContainer.SetActive(true);
            }
            else
            {
                _rewardContainer.SetActive(false);
            }

            // TryGetValue leaves userAcv null when the user has no record, which selects the
            // locked mode.
            SetDisplayMode(userAcv != null ? ACV_UNLOCKED : ACV_LOCKED);
        }

        public void SetActive(bool active)
        {
            _content.SetActive(active);
        }

        private void SetDisplayMode(int displayMode)
        {
            switch (displayMode)
            {
                case ACV_LOCKED:    // locked
                    // Requires a CanvasGroup on the same object; a locked card is drawn at a
                    // quarter opacity.
                    GetComponent<CanvasGroup>().alpha = 0.25f;
                    break;

                case ACV_UNLOCKED:  // unlocked
                    GetComponent<CanvasGroup>().alpha = 1.0f;
                    break;
            }
        }
    }
}
