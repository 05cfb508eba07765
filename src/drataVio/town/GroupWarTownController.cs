/*
 * An empty component, which SceneBuilder stores on GameController as groupWar.
 */
using UnityEngine;

namespace drataVio.town
{
	public class GroupWarTownController : MonoBehaviour
	{
	}
}
