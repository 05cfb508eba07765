/*
 * An empty component, which SceneBuilder stores on GameController as challenge.
 */
using UnityEngine;

namespace drataVio.town
{
	public class ChallengeTownController : MonoBehaviour
	{
	}
}
