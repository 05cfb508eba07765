using scene;
using UnityEngine;

namespace battle
{
	/// <summary>
	/// A battle shown in a view: its camera positions and the units the battle play spawns.
	/// </summary>
	public abstract class ABattleController : MonoBehaviour
	{
		public AView view;
		public GameObject units;

		public abstract bool IsActive();
		public abstract void ResetCamera();
		public abstract void PanCameraToMiddle();
		public abstract void PanCameraToEnd();
		public abstract float GetUnitsRunToPositionDuration();

		public void RemoveAllUnits()
		{
			for (int i = units.transform.childCount - 1; i >= 0; i--)
				Destroy(units.transform.GetChild(i).gameObject);
		}
	}
}
