/*
 * Names the two head-up display modes: START and PLAY.
 */
namespace drataVio.scene.ui
{
	public enum HUDView
	{
		START,
		PLAY
	}
}
