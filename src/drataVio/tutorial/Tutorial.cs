using drataVio.core;
using drataVio.models;

namespace drataVio.tutorial
{
	/// <summary>
	/// The tutorial's hints: each step's text when the model says it applies and it was not shown
	/// before, else null.
	/// </summary>
	public static class Tutorial
	{
		public static string ProfileStep()
		{
			return Step("profile", Models.user.numUnreadAchievements > 0);
		}

		public static string TrainingStep()
		{
			return Step("training", Models.town.buildings["barracks"].level > 0);
		}

		public static string TelegraphReadyStep()
		{
			return Step("telegraphReady", Models.town.buildings["telegraph"].level > 0);
		}

		public static string EnergyStep()
		{
			return Step("energy", Models.town.buildings["generator"].level > 0);
		}

		public static string OutpostAvailableStep()
		{
			return Step("outpostAvailable", Models.map.transports.Count < Models.con.tradeWares.Count);
		}

		private static string Step(string name, bool applies)
		{
			string key = "tutorial." + name;
			if (!applies || DataStore.GetInt(key) == 1)
				return null;

			DataStore.SetInt(key, 1);
			return Models.i18n.Get(key);
		}
	}
}
