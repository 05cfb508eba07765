using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
    /// <summary>
    /// A message box for hints such as tutorial steps; messages are queued and shown one by one.
    /// </summary>
    public class Feedback : MonoBehaviour
    {
        public Text text;

        private static readonly Queue<string> _messages = new Queue<string>();
        private static readonly Steps _steps = new Steps();

        /// <summary>
        /// Chains tutorial steps; a null step (one that does not apply) is skipped.
        /// </summary>
        public class Steps
        {
            public Steps AddTutorialStep(string step)
            {
                if (step != null)
                    _messages.Enqueue(step);
                return this;
            }

            public void Show()
            {
                Feedback.Show();
            }
        }

        public static Steps AddTutorialStep(string step)
        {
            return _steps.AddTutorialStep(step);
        }

        /// <summary>
        /// Shows the next queued message unless one is showing.
        /// </summary>
        public static void Show()
        {
            Feedback feedback = Resources.FindObjectsOfTypeAll<Feedback>()[0];
            if (feedback.gameObject.activeSelf || _messages.Count == 0)
                return;

            feedback.text.text = _messages.Dequeue();
            feedback.gameObject.SetActive(true);
        }

        public void OnCloseClick()
        {
            gameObject.SetActive(false);
            Show();
        }
    }
}
