/*
 * Counts down to server times, each registered timer's seconds left going to its callback. Update
 * takes frame time off each countdown and, when one runs out, reads the time left against
 * App.ServerNow, drops finished timers, then calls back. Awake must run before RegisterTimer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace drataVio.core
{
	/// <summary>
	/// Countdowns to a server time: each registered timer gets the seconds left every interval
	/// seconds, the last time at its end.
	/// </summary>
	public class TimerController : MonoBehaviour
	{
		private static TimerController _instance;

		private readonly List<Timer> _timers = new List<Timer>();

		public class Timer
		{
			internal DateTime end;
			internal Action<double> onTick;
			internal int interval;
			internal float untilTick;
		}

		private void Awake()
		{
			_instance = this;
		}

		public static Timer RegisterTimer(DateTime end, Action<double> onTick, int interval = 1)
		{
			Timer timer = new Timer { end = end, onTick = onTick, interval = interval, untilTick = interval };
			_instance._timers.Add(timer);
			return timer;
		}

		public static void DeregisterTimer(Timer timer)
		{
			_instance._timers.Remove(timer);
		}

		private void Update()
		{
			// A copy, so callbacks that deregister and removals here don't break the loop.
			foreach (Timer timer in _timers.ToArray())
			{
				timer.untilTick -= Time.deltaTime;
				if (timer.untilTick > 0)
					continue;

				// Adding keeps the schedule: interval 1 and untilTick -0.1 give 0.9.
				timer.untilTick += timer.interval;
				double left = (timer.end - App.ServerNow).TotalSeconds;
				// The final call gets zero or less.
				if (left <= 0)
					_timers.Remove(timer);
				timer.onTick(left);
			}
		}
	}
}
