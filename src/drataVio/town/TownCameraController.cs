/*
 * Town camera with fixed presets for the intro and battle shots, plus touch controls. While the
 * camera is neither locked nor animating, one finger drags it across the ground plane and two
 * fingers pinch to change the field of view. SetFovFactor turns the field of view into a
 * local-space rectangle that limits the camera position. It runs when the camera becomes ready and
 * after each pinch that changes the field of view, and ClampPosition enforces the rectangle on
 * every drag and zoom.
 */
using System;
using scene;
using UnityEngine;

namespace drataVio.town
{
	public class TownCameraController : ACameraController
	{
		public const string IGNORE_DURING_VISIT_LAYER = "ignoreDuringVisit";
		public const string IGNORE_DURING_VISIT_AND_INTRO_LAYER = "ignoreDuringVisitAndIntro";

		public const float MAX_FIELD_OF_VIEW = 13f;
		public const float MIN_FIELD_OF_VIEW = 4f;
		private const float ZOOM_SPEED = 0.03f;

		private static readonly Plane GROUND_PLANE = new Plane(Vector3.up, Vector3.zero);

		private static readonly Vector3 OFFSET = new Vector3(-2f, 5f, 0f);
		private static readonly Vector3 RANGE = new Vector3(18f, 11f);

		public static readonly CameraState STATE_DEFAULT = new CameraState(Vector3.zero,
			Quaternion.identity, 12f, 1.8f, false);

		public static readonly CameraState STATE_INTRO = new CameraState(new Vector3(-3.78f, -8.5f, 123.8f), Quaternion.Euler(-7.28f, 1.27f, -0.49f),
			13f, 1.8f, true);

		public static readonly CameraState STATE_BATTLE_DEFENSE = new CameraState(new Vector3(49.6f, -2.9f, 11.73f),
			Quaternion.Euler(4.1f, -16.2f, 4f), 6f, 1f, true);

		public static readonly CameraState STATE_BATTLE_START = new CameraState(new Vector3(58.3f, -2.9f, 0.4f),
			Quaternion.Euler(4.69f, -16.56f, 4f), 5.5f, 1f, true);

		public static readonly CameraState STATE_BATTLE_MIDDLE = new CameraState(new Vector3(15.19f, -18.24f, 33.78f),
			Quaternion.Euler(-2.58f, -6.17f, 3.58f), 6f, 1f, true);

		public static readonly CameraState STATE_BATTLE_END = new CameraState(new Vector3(-13.07f, -23.94f, 41.66f),
			Quaternion.Euler(-6.31f, 3.84f, -1.61f), 5f, 1f, true);

		private Vector3 _startMovePosition;
		private Vector3 _startLocalCameraPosition;
		/// <summary>
		/// Set while two fingers are down. When one finger lifts, the next single-touch frame
		/// records a new grab point, so the camera does not jump.
		/// </summary>
		private bool _pinched;
		private Vector2 _minClamp;
		private Vector2 _maxClamp;

		private void Start()
		{
			SetState(STATE_DEFAULT);
			OnCameraReady += UpdateScalesAndFactors;
		}

		private void UpdateScalesAndFactors(Camera c)
		{
			SetFovFactor();
		}


		private void Update()
		{
			if (IsLocked() || IsAnimating()) return;

			if (Input.touchCount == 1 && !core.Utilities.IsPointerOverUIObject())
			{
				var touch = Input.GetTouch(0);
				float dist;
				var ray = camera.ScreenPointToRay(touch.position);
				GROUND_PLANE.Raycast(ray, out dist);
				if (touch.phase == TouchPhase.Began || _pinched)
				{
					// The grab point and camera position are recorded in local space at touch
					// start, or when a pinch ends with one finger left. Every move is then
					// measured from them, so errors do not build up.
					_pinched = false;
					_startMovePosition = transform.InverseTransformPoint(ray.GetPoint(dist));
					_startLocalCameraPosition = transform.localPosition;
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					var p = transform.InverseTransformPoint(ray.GetPoint(dist));
					// Moving the camera by the start grab point minus the current point keeps the
					// ground under the finger roughly fixed.
					ClampPosition(_startLocalCameraPosition + (_startMovePosition - p));
				}
			}
			else if (Input.touchCount == 2)
			{
				// Fingers moving apart shrink the FOV (zoom in). Example: 300 px apart last frame
				// and 200 px now gives a difference of 100, so the FOV grows by 3, clamped to the
				// 4 to 13 range.
				_pinched = true;
				var oldFov = camera.fieldOfView;

				var touchOne = Input.GetTouch(0);
				var touchTwo = Input.GetTouch(1);

				var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				var touchTwoPrevPos = touchTwo.position - touchTwo.deltaPosition;

				var prevTouchDeltaMag = (touchOnePrevPos - touchTwoPrevPos).magnitude;
				var touchDeltaMag = (touchOne.position - touchTwo.position).magnitude;

				var deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView + deltaMagnitudeDiff * ZOOM_SPEED,
					MIN_FIELD_OF_VIEW, MAX_FIELD_OF_VIEW);

				// The clamp rectangle depends on the FOV, so it is rebuilt and the current
				// position is clamped again whenever the FOV changes.
				if (oldFov != camera.fieldOfView)
				{
					SetFovFactor();
					ClampPosition(transform.localPosition);
				}
			}
		}

		private void ClampPosition(Vector3 pos)
		{
			// Z is always reset to OFFSET.z, so panning stays in the local XY plane.
			transform.localPosition = new Vector3(Mathf.Clamp(pos.x, _minClamp.x, _maxClamp.x), Mathf.Clamp(pos.y, _minClamp.y, _maxClamp.y), OFFSET.z);
		}

		private void SetFovFactor()
		{
			// Throws when the FOV is outside 4 to 13, so the camera must be inside that range
			// before the first call.
			if (camera.fieldOfView < MIN_FIELD_OF_VIEW || camera.fieldOfView > MAX_FIELD_OF_VIEW)
				throw new InvalidOperationException("fieldOfView = " + camera.fieldOfView + " [" +
				                                    MIN_FIELD_OF_VIEW + ", " + MAX_FIELD_OF_VIEW + "]");

			// factorFov runs from 2 at FOV 4 down to 1 at FOV 13. At FOV 13 the range is (18,11),
			// giving min (-20,-6) and max (16,16). At FOV 4 it is (36,22), giving min (-38,-17)
			// and max (34,27). The closer zoom therefore allows the wider pan.
			var factorFov = 2f - (camera.fieldOfView - MIN_FIELD_OF_VIEW) / (MAX_FIELD_OF_VIEW - MIN_FIELD_OF_VIEW);
			var range = RANGE * factorFov;
			_minClamp = OFFSET - range;
			_maxClamp = OFFSET + range;
		}
	}
}
