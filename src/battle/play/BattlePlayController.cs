using System.Collections;
using drataVio.core.actions;
using drataVio.models;
using UnityEngine;
using UnityEngine.UI;

namespace battle.play
{
	/// <summary>
	/// Shows a battle's outcome and plays it: the units run to their positions, then the camera
	/// pans along the battlefield.
	/// </summary>
	public class BattlePlayController : MonoBehaviour
	{
		public ABattleController battle;
		public GameObject unitPrefab;
		public Text attacker;
		public Text defender;
		public Text outcome;

		public void SetData(GetBattleInfo.Result result)
		{
			attacker.text = result.attacker;
			defender.text = result.defender;
			outcome.text = Models.i18n.Get(result.won ? "battle.won" : "battle.lost");

			StopAllCoroutines();
			StartCoroutine(Play(result.units));
		}

		private IEnumerator Play(int units)
		{
			battle.ResetCamera();

			for (int i = 0; i < units; i++)
				Instantiate(unitPrefab, battle.units.transform).SetActive(true);

			yield return new WaitForSeconds(battle.GetUnitsRunToPositionDuration());

			battle.PanCameraToMiddle();
			while (battle.view.GetCamera().IsAnimating())
				yield return null;

			battle.PanCameraToEnd();
		}
	}
}
