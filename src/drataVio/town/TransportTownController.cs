/*
 * An empty component, which SceneBuilder stores on GameController as transport.
 */
using UnityEngine;

namespace drataVio.town
{
	public class TransportTownController : MonoBehaviour
	{
	}
}
