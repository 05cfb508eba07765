/*
 * Shows the chosen battle target's name in a UI text field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace battle.start
{
	public class BattleStartController : MonoBehaviour
	{
		public Text targetName;

		public void SetData(BattleTargetModel target)
		{
			targetName.text = target.name;
		}
	}
}
