/*
 * An empty component, which SceneBuilder stores on GameController as npc.
 */
using UnityEngine;

namespace drataVio.town
{
	public class NpcTownController : MonoBehaviour
	{
	}
}
