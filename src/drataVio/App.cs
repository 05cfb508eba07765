using System;
using UnityEngine;
using drataVio.core.actions;

namespace drataVio
{
	/// <summary>
	/// The start: shows the loading screen while everything the game shows is loaded from the server.
	/// </summary>
	public class App : MonoBehaviour
	{
		public static App instance;

		// set by the scene
		public string serverUrl;
		public LoadingScreen loadingScreen;

		private static TimeSpan _serverOffset;

		public static DateTime ServerNow
		{
			get { return DateTime.UtcNow + _serverOffset; }
		}

		private void Awake()
		{
			instance = this;
		}

		private void Start()
		{
			loadingScreen.Show();

			new Load().Run(result =>
			{
				_serverOffset = result.serverTime - DateTime.UtcNow;
				loadingScreen.SetProgress(1f);
				loadingScreen.Hide();
			});
		}

		public static void Quit()
		{
			Application.Quit();
		}
	}
}
