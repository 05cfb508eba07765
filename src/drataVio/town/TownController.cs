using drataVio.models;
using drataVio.models.profiles;
using scene;

namespace drataVio.town
{
	/// <summary>
	/// The town view: the player's own town, or another player's town during a visit.
	/// </summary>
	public class TownController : AView
	{
		public TownCameraController cameraController;

		private IUserProfileable _visited;

		protected override void DoInit()
		{
		}

		public override ACameraController GetCamera()
		{
			return cameraController;
		}

		public IUserProfileable GetOwner()
		{
			return _visited ?? Models.user;
		}

		public sealed class DefaultState : AViewState
		{
			public DefaultState() : base(Controllers.town, TownCameraController.STATE_DEFAULT)
			{
			}

			protected override void DoEnter(IViewState origin)
			{
			}

			protected override void DoLeave(IViewState target)
			{
			}
		}

		/// <summary>
		/// Another player's town; what belongs only to the own town is hidden meanwhile.
		/// </summary>
		public sealed class VisitState : AViewState
		{
			private readonly IUserProfileable _user;

			public VisitState(IUserProfileable user) : base(Controllers.town, TownCameraController.STATE_DEFAULT)
			{
				_user = user;
			}

			protected override void DoEnter(IViewState origin)
			{
				prefabs.Window.HideSilently();
				Controllers.town._visited = _user;
				GetViewCamera().IgnoreLayer(TownCameraController.IGNORE_DURING_VISIT_LAYER);
			}

			protected override void DoLeave(IViewState target)
			{
				Controllers.town._visited = null;
				GetViewCamera().UnignoreLayer(TownCameraController.IGNORE_DURING_VISIT_LAYER);
			}
		}
	}
}
