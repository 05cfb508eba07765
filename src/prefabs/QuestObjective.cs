/*
 * Shows one quest objective as a UI row: SetData fills, colors and reveals it by completion, and
 * Hide turns it off.
 */
using drataVio.core;
using UnityEngine;
using UnityEngine.UI;
using static drataVio.models.User;

namespace prefabs 
{
	public class QuestObjective : MonoBehaviour
	{
		public static readonly Color colorWip = new Color32(235, 235, 235, 255); 
		public static readonly Color colorDone = new Color32(0, 170, 61, 255); 
        public Image bullet;
		public Image done; 
		public Text description;

		void Awake()
		{
            // SetData never recolors the bullet; it only shows or hides it.
            bullet.color = colorWip;
        }

		public void SetData(UserQuest.QuestObjective obj)
		{
			gameObject.SetActive ( true );

			description.text = obj.description;

			description.color = obj.completed ? colorDone : colorWip;
			// Exactly one of the done mark and the bullet stays visible.
			done.SetActive (obj.completed);
			bullet.SetActive (!obj.completed);
		}


        public void Hide ()
        {
			gameObject.SetActive ( false );
		}

	}
}
