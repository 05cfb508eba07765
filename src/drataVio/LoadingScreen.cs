/*
 * Shows a loading bar that creeps toward 99% each frame but never sits below the reported real
 * progress; Show resets it to zero and activates it, and Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace drataVio
{
	public class LoadingScreen : MonoBehaviour
	{
		private const float MAX_FAKE_PROGRESS = 0.99f;
		//Referencias internas
		public Text txtProgress;
		public Slider slider;
        
		private float _realProgress;

		private void Update()
		{
			var p = Mathf.Max (_realProgress, slider.value);
			// The step shrinks as p nears 1 (at p = 0.5 it adds 0.15 × deltaTime), and the cap
			// holds the bar at 0.99.
			slider.value = Mathf.Min (MAX_FAKE_PROGRESS, p + (Time.deltaTime * ((1f-p) * 0.3f)));

			txtProgress.text = slider.value.ToString("P0");
		}
        
		public void SetProgress(float progress)
		{
			_realProgress = progress;
		}

		public void Show()
		{
			slider.value = 0;
			_realProgress = 0;
			txtProgress.text = slider.value.ToString("P0");

            gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
