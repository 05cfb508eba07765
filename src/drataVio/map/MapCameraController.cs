/*
 * The map camera, with one shared default state placed at the origin with no rotation.
 */
using scene;
using UnityEngine;

namespace drataVio.map
{
	public class MapCameraController : ACameraController
	{
		public static readonly CameraState STATE_DEFAULT = new CameraState(Vector3.zero, Quaternion.identity, 30f, 1.8f);
	}
}
