using UnityEngine.UI;

namespace drataVio.core.actions
{
	/// <summary>
	/// The button that started an action; it is not interactable while the action runs.
	/// </summary>
	public class ActionButton
	{
		private readonly Button _button;

		public ActionButton(Button button)
		{
			_button = button;
		}

		public void SetInteractable(bool interactable)
		{
			_button.interactable = interactable;
		}
	}
}
