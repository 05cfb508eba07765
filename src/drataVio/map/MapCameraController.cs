using scene;
using UnityEngine;

namespace drataVio.map
{
	public class MapCameraController : ACameraController
	{
		public static readonly CameraState STATE_DEFAULT = new CameraState(new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), 30f, 1.8f);
	}
}
