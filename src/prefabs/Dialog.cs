using System;
using UnityEngine;
using UnityEngine.UI;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;

namespace prefabs
{
    /// <summary>
    /// The scene's one message box: a message with OK, or a question with yes and no.
    /// </summary>
    public class Dialog : MonoBehaviour
    {
        public Text title;
        public Text text;
        public Button okButton;
        public Button yesButton;
        public Button noButton;

        private Action _onYes;

        public static void Ok(string title, string text)
        {
            Show(title, text, null);
        }

        public static void Error(string text)
        {
            Show(string.Empty, text, null);
        }

        /// <summary>
        /// Asks whether to spend the coins; the action runs on yes.
        /// </summary>
        public static void ConfirmBuy<T>(int coins, AAction<T> action) where T : DefaultResult
        {
            Show(Models.i18n.Get("confirmBuy.title"), Models.i18n.Get("confirmBuy.text", "coins", coins), () => action.Run());
        }

        private static void Show(string title, string text, Action onYes)
        {
            Dialog dialog = Resources.FindObjectsOfTypeAll<Dialog>()[0];
            dialog.title.text = title;
            dialog.text.text = text;
            dialog._onYes = onYes;
            dialog.okButton.SetActive(onYes == null);
            dialog.yesButton.SetActive(onYes != null);
            dialog.noButton.SetActive(onYes != null);
            dialog.gameObject.SetActive(true);
        }

        // ok and no
        public void OnCloseClick()
        {
            gameObject.SetActive(false);
        }

        public void OnYesClick()
        {
            gameObject.SetActive(false);
            _onYes();
        }
    }
}
