namespace battle
{
	/// <summary>
	/// What a battle is fought against.
	/// </summary>
	public class BattleTargetModel
	{
		public string name;
	}
}
