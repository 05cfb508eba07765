/*
 * A static slot that holds the single HeadUpDisplay for global access.
 */
namespace drataVio.scene.ui
{
	public static class UiController
	{
		public static HeadUpDisplay headUpDisplay;
	}
}
