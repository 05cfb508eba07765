using System;

namespace drataVio.core
{
	/// <summary>
	/// Tells the listeners that a new model of type T has arrived; they read it from Models. Like
	/// ACameraController.OnCameraReady, a new listener is called at once when a model is there.
	/// </summary>
	public static class ChangeEventSource<T>
	{
		private static Action _changed;
		private static bool _raised;

		public static event Action Changed
		{
			add
			{
				_changed += value;

				if (_raised)
					value();
			}
			remove { _changed -= value; }
		}

		public static void Raise()
		{
			_raised = true;

			if (_changed != null)
				_changed();
		}
	}
}
