/*
 * Moves a citizen between waypoints with a NavMeshAgent in an endless promise chain that runs on
 * the timer of the owning system. After each action, NextAction draws a weighted random choice
 * from the current waypoint's chances: act drunk, idle for 5 seconds, or walk on.
 */
using UnityEngine;
using System;
using UnityEngine.AI;
using drataVio.core;
using RSG;

namespace drataVio.town.probs
{
	public class CitizenController : MonoBehaviour
	{
		public NavMeshAgent navMeshAgent;
		public Animator animator;
		public bool isAdult;

		private CitizenSystemController _controller;
		private CitizenWayPoint _previousWayPoint;
		private CitizenWayPoint _currentWayPoint;

		public void Init(CitizenSystemController controller, CitizenWayPoint wayPoint)
		{
			_controller = controller;
			_currentWayPoint = wayPoint;
			_previousWayPoint = null;

			// Warp places the agent on the start waypoint without pathing there.
			navMeshAgent.Warp(wayPoint.transform.position);

			WalkToNextWayPoint().Then(NextAction).Done();
		}

		private IPromise NextAction()
		{
			// Example: drunken 1, idle 2 and walk 1 gives a draw in [0,4]. Up to 1 means drunk,
			// but only for adults; for others the draw falls to the idle branch. Up to 3 means
			// idle, and anything above means walk.
			var randomNext = UnityEngine.Random.Range(0f, _currentWayPoint.drunkenChance + _currentWayPoint.idleChance + _currentWayPoint.walkChance );
			if(isAdult && randomNext <= _currentWayPoint.drunkenChance)
			{
				animator.SetBool("walk", false);
				animator.SetBool("drunken", true);
				return _controller.promiseTimer.WaitFor(5f)
					.Then(()=>
					{
						animator.SetBool("drunken", false);
					})
					.Then(NextAction);
			}
			if(randomNext <= _currentWayPoint.drunkenChance + _currentWayPoint.idleChance)
			{
				animator.SetBool("walk", false);
				return _controller.promiseTimer.WaitFor(5f)
					.Then(NextAction);
			}
			return WalkToNextWayPoint().Then(NextAction);
		}

		private IPromise WalkToNextWayPoint()
		{
			// Passing the previous waypoint keeps the citizen from turning straight back where
			// another exit exists.
			var wayPoint = _currentWayPoint.GetNextWayPoint(_previousWayPoint);
			_previousWayPoint = _currentWayPoint;
			_currentWayPoint = wayPoint;
			navMeshAgent.SetDestination(wayPoint.transform.position);

			// The path is computed asynchronously, so remainingDistance is only checked once
			// the new path is no longer pending and hasPath is true.
			return _controller.promiseTimer.WaitUntil((a)=> !navMeshAgent.pathPending && navMeshAgent.hasPath)
				.Then(()=>
				{
					animator.SetBool("walk", true);
				})
				.Then(_controller.promiseTimer.WaitUntilFunc((a)=>
				{
					return navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance;
				}));
		}
	}
}
