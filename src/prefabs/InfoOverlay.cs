/*
 * An empty component; SceneBuilder gives it a child Text named info.
 */
using UnityEngine;

namespace prefabs
{
    public class InfoOverlay : MonoBehaviour
    {
    }
}
