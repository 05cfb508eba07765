/*
 * Fetches a battle's details from the server, then switches instantly to OutpostTownController's
 * BattlePlayState carrying them.
 */
using drataVio.core.actions;
using drataVio.town;
using scene;
using scene.transitions;
using UnityEngine;

namespace battle
{
	public class BattleController : MonoBehaviour
	{
		public void ShowBattlePlay(int battleID)
		{
			new GetBattleInfo(battleID).Run(result =>
			{
				GameController.instance.NextView(Transitions.INSTANT, new OutpostTownController.BattlePlayState(result));
			});
		}
	}
}
