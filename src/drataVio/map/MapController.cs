/*
 * Puts the map camera in its default state on init and returns it as the view's camera.
 * DefaultState binds Controllers.map to that same camera state and does nothing when it is entered
 * or left.
 */
using scene;

namespace drataVio.map
{
	/// <summary>
	/// The world map view.
	/// </summary>
	public class MapController : AView
	{
		public MapCameraController cameraController;

		protected override void DoInit()
		{
			cameraController.SetState(MapCameraController.STATE_DEFAULT);
		}

		public override ACameraController GetCamera()
		{
			return cameraController;
		}

		public sealed class DefaultState : AViewState
		{
			public DefaultState() : base(Controllers.map, MapCameraController.STATE_DEFAULT)
			{
			}

			protected override void DoEnter(IViewState origin)
			{
			}

			protected override void DoLeave(IViewState target)
			{
			}
		}
	}
}
