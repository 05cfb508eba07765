/*
 * Waypoint with outgoing links and the chance weights a citizen uses to pick its next action here.
 */
using UnityEngine;
using System;

namespace drataVio.town.probs
{
	public class CitizenWayPoint : MonoBehaviour
	{
		public CitizenWayPoint[] nextWayPoints;
		public float drunkenChance;
		public float idleChance;
		public float walkChance = 1f;

		public CitizenWayPoint GetNextWayPoint(CitizenWayPoint previousWayPoint = null)
		{
			// A single exit is returned even when it leads back to the previous waypoint.
			if(nextWayPoints.Length == 1)
			{
				return nextWayPoints[0];
			}
			// Draws repeat until the pick differs from the previous waypoint. When the previous
			// one is not linked, the index is -1 and the first draw stands.
			var indexPrev = previousWayPoint ? Array.IndexOf(nextWayPoints, previousWayPoint) : -1;
			int randomNext;
			do
				randomNext = UnityEngine.Random.Range(0, nextWayPoints.Length);
			while(randomNext == indexPrev);
			return nextWayPoints[randomNext];
		}
	}
}
