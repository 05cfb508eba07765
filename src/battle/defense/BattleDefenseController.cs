/*
 * An empty component, which SceneBuilder sets as the outpost battle's defense panel.
 */
using UnityEngine;

namespace battle.defense
{
	public class BattleDefenseController : MonoBehaviour
	{
	}
}
