/*
 * Gives each citizen a distinct random starting waypoint and ticks the shared promise timer that
 * all citizen waits depend on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using drataVio.core;
using RSG;

namespace drataVio.town.probs
{
	public class CitizenSystemController: MonoBehaviour
	{
		public CitizenController[] citizens;
		public CitizenWayPoint[] wayPoints;

		public IPromiseTimer promiseTimer = new PromiseTimer();

		private void Start()
		{
			var listWayPoints = new List<CitizenWayPoint>(wayPoints);
			foreach (var citizen in citizens)
			{
				// Chosen waypoints are removed from the list, so there must be at least as many
				// waypoints as citizens.
				var index = UnityEngine.Random.Range(0, listWayPoints.Count);
				citizen.Init(this, listWayPoints[index]);
				listWayPoints.RemoveAt(index);
			}
		}

		private void Update()
		{
			promiseTimer.Update(Time.deltaTime);
		}
	}
}
