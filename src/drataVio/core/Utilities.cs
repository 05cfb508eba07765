using System;
using UnityEngine.EventSystems;

namespace drataVio.core
{
	public static class Utilities
	{
		/// <summary>
		/// Countdown text such as "1:05:09" or "4:07"; a negative time shows as zero.
		/// </summary>
		public static string FormatTime(double seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, Math.Ceiling(seconds)));
			return t.TotalHours >= 1 ? (int)t.TotalHours + t.ToString(@"\:mm\:ss") : t.ToString(@"m\:ss");
		}

		/// <summary>
		/// "HH:mm" for today, else the date, with the time if asked.
		/// </summary>
		public static string GetNaturalTime(DateTime local, bool withTime)
		{
			if (local.Date == DateTime.Now.Date)
				return local.ToString("HH:mm");
			return local.ToString("d") + (withTime ? " " + local.ToString("HH:mm") : string.Empty);
		}

		public static bool IsPointerOverUIObject()
		{
			return EventSystem.current.IsPointerOverGameObject();
		}
	}
}
