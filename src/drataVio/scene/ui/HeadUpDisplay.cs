using UnityEngine;

namespace drataVio.scene.ui
{
	/// <summary>
	/// The head-up display: one part for each HUDView, shown one at a time.
	/// </summary>
	public class HeadUpDisplay : MonoBehaviour
	{
		public GameObject start;
		public GameObject play;

		private void Awake()
		{
			UiController.headUpDisplay = this;
		}

		public void Show(HUDView view)
		{
			start.SetActive(view == HUDView.START);
			play.SetActive(view == HUDView.PLAY);
		}
	}
}
