/*
 * An empty component, which SceneBuilder stores on GameController as intro.
 */
using UnityEngine;

namespace drataVio.town
{
	public class IntroController : MonoBehaviour
	{
	}
}
