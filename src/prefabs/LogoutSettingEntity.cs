/*
 * Logout setting row: each time it is enabled it fills its three labels with localized text, and a
 * click plays a sound, runs a logout action bound to the button, then quits.
 */
using UnityEngine;
using scene.audio;
using UnityEngine.UI;
using drataVio;

namespace prefabs
{
	public class LogoutSettingEntity : MonoBehaviour {
		public Text labelText;
		public Text buttonText;
		public Text hintText;
		public Button logoutbutton;

		void OnEnable() {
			Refresh();
		}

		void OnDisable() {
		}
		
		private void Refresh()
		{
			buttonText.text = drataVio.models.Models.i18n.Get ("logout");
			labelText.text = drataVio.models.Models.i18n.Get ("logout");
			hintText.text = drataVio.models.Models.i18n.Get ("logout_hint");
		}

		public void OnButtonClick()
		{
			Sound.BUTTON.Play ();
			// Quitting happens in the callback handed to Run, and its result argument is never
			// inspected.
			new drataVio.core.actions.LogoutUser (new drataVio.core.actions.ActionButton (logoutbutton)).Run (delegate(drataVio.core.DefaultResult a) {
				App.Quit();
			});
		}
	}
}
