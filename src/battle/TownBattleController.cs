/*
 * Shows one of three battle panels (start, play, defense) at a time and moves the town camera
 * between fixed battle presets. Each Show method hides all panels through HideViews, turns on the
 * requested panel's GameObject and returns that panel so the caller can pass it data. IsActive
 * reports whether any of the three GameObjects is active.
 */
using drataVio.core;
using drataVio.core.actions;
using drataVio.scene.ui;
using drataVio.town;
using battle.defense;
using battle.play;
using battle.start;
using scene;
using scene.ui;
using UnityEngine;

namespace battle
{
	public class TownBattleController : ABattleController
	{
		public BattlePlayController battlePlay;
		public BattleStartController battleStart;
		public BattleDefenseController battleDefense;

		/// <summary>
		/// Hiding all panels first leaves exactly one panel visible after the call.
		/// </summary>
		public BattlePlayController ShowPlay()
		{
			HideViews();
			battlePlay.gameObject.SetActive(true);
			return battlePlay;
		}

		public BattleStartController ShowStart()
		{
			HideViews();
			battleStart.gameObject.SetActive(true);
			return battleStart;
		}

		public BattleDefenseController ShowDefense()
		{
			HideViews();
			battleDefense.gameObject.SetActive(true);
			return battleDefense;
		}

		public void HideViews()
		{
			battlePlay.SetActive(false);
			battleStart.SetActive(false);
			battleDefense.SetActive(false);
		}

		/// <summary>
		/// Removes the battle units. Hiding the panels is a separate call, and UnprepareBattle
		/// makes both calls.
		/// </summary>
		public void Clear()
		{
			RemoveAllUnits();
		}

		public override bool IsActive()
		{
			return battlePlay.gameObject.activeSelf
				    || battleStart.gameObject.activeSelf
				    || battleDefense.gameObject.activeSelf;
		}

		/// <summary>
		/// Jumps to the start preset, while the two pan methods below move the camera to their
		/// presets.
		/// </summary>
		public override void ResetCamera()
		{
			view.GetCamera().SetState(TownCameraController.STATE_BATTLE_START);
		}

		public override void PanCameraToMiddle()
		{
			view.GetCamera().PanTo(TownCameraController.STATE_BATTLE_MIDDLE);
		}
		
		public override void PanCameraToEnd()
		{
			view.GetCamera().PanTo(TownCameraController.STATE_BATTLE_END);
		}

		public override float GetUnitsRunToPositionDuration()
		{
			return 6.7f;
		}
	}
}
