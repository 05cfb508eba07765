/*
 * Town view that owns the town camera and battle controller and defines the view states that open
 * and close a battle. Both battle states enter through PrepareBattle, which hides the window and
 * fullscreen prefabs, and leave through UnprepareBattle, which hides and clears the battle and
 * shows feedback. Going from BattleStartState to BattlePlayState skips both steps, so the battle
 * stays set up across that change. The states hold only readonly data, so MakeSnapshot returns the
 * state itself.
 */
using drataVio.core;
using drataVio.core.actions;
using drataVio.scene.ui;
using battle;
using RSG;
using scene;
using scene.ui;
using UnityEngine;

namespace drataVio.town
{
	public class OutpostTownController : AView
	{
		public TownCameraController cameraController;
		public TownBattleController battleController;

		protected override void DoInit()
		{
			cameraController.SetState(TownCameraController.STATE_BATTLE_START);
		}

		public override ACameraController GetCamera()
		{
			return cameraController;
		}

		public ABattleController GetBattle()
		{
			return battleController;
		}

		public abstract class BaseState : AViewState
		{
			protected readonly OutpostTownController outpost;

			protected BaseState(CameraState cameraState) : base(Controllers.outpost, cameraState)
			{
				// If the base view is not an OutpostTownController, the `as` cast leaves outpost
				// null.
				outpost = view as OutpostTownController;
			}

			protected void PrepareBattle()
			{
				prefabs.Window.HideSilently();
				prefabs.Fullscreen.Hide();
			}

			protected void UnprepareBattle()
			{
				outpost.battleController.HideViews();
				outpost.battleController.Clear();
				prefabs.Feedback.Show();
			}
		}

		public sealed class BattleStartState : BaseState
		{
			private readonly BattleTargetModel _target;

			public BattleStartState(BattleTargetModel target) : base(TownCameraController.STATE_BATTLE_START)
			{
				_target = target;
			}

			public override IViewState MakeSnapshot()
			{
				return this;
			}

			protected override void DoEnter(IViewState origin)
			{
				PrepareBattle();

				UiController.headUpDisplay.Show(HUDView.START);

				outpost.battleController.ShowStart().SetData(_target);
			}

			/// <summary>
			/// When the next state is BattlePlayState, the battle stays prepared.
			/// BattlePlayState.DoEnter skips PrepareBattle for that same origin, so these two
			/// checks must change together.
			/// </summary>
			protected override void DoLeave(IViewState target)
			{
				if (!(target is BattlePlayState)) UnprepareBattle();
			}
		}

		public sealed class BattlePlayState : BaseState
		{
			private readonly GetBattleInfo.Result _result;

			public BattlePlayState(GetBattleInfo.Result result) : base(TownCameraController.STATE_BATTLE_START)
			{
				_result = result;
			}

			public override IViewState MakeSnapshot()
			{
				return this;
			}

			protected override void DoEnter(IViewState origin)
			{
				// Coming from the start state, the battle is already prepared.
				if (!(origin is BattleStartState)) PrepareBattle();

				UiController.headUpDisplay.Show(HUDView.PLAY);

				outpost.battleController.ShowPlay().SetData(_result);
			}

			protected override void DoLeave(IViewState target)
			{
				UnprepareBattle();
			}
		}
	}
}
