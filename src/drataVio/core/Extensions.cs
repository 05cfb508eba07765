using System;
using RSG;
using UnityEngine;

namespace drataVio.core
{
	/// <summary>
	/// Small helpers the scripts call on engine objects, strings and promise timers.
	/// </summary>
	public static class Extensions
	{
		public static void SetActive(this Component component, bool active)
		{
			component.gameObject.SetActive(active);
		}

		/// <summary>
		/// The instance is active, as one of a prefab is; the scene's templates are inactive.
		/// </summary>
		public static T AddInstance<T>(this GameObject container, T prefab) where T : Component
		{
			T instance = UnityEngine.Object.Instantiate(prefab, container.transform);
			instance.gameObject.SetActive(true);
			return instance;
		}

		// Unity rich-text tags
		public static string Color(this string text, string hex)
		{
			return "<color=" + hex + ">" + text + "</color>";
		}

		public static string Bold(this string text)
		{
			return "<b>" + text + "</b>";
		}

		public static string Italic(this string text)
		{
			return "<i>" + text + "</i>";
		}

		public static string Size(this string text, int size)
		{
			return "<size=" + size + ">" + text + "</size>";
		}

		public static bool CheckLength(this string text, int min, int max)
		{
			return text.Length >= min && text.Length <= max;
		}

		/// <summary>
		/// Defers WaitUntil so it starts when the chain reaches it, for use in Then.
		/// </summary>
		public static Func<IPromise> WaitUntilFunc(this IPromiseTimer timer, Func<TimeData, bool> predicate)
		{
			return () => timer.WaitUntil(predicate);
		}
	}
}
