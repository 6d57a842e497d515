using System;

/// <summary>
/// The season pass: while it is on, won levels add experience, and every 100 experience is a level.
/// </summary>
[Serializable]
public class BattlePass
{
	public bool State;

	public int Level;

	public int Experience;

	public void AddExperience(int experience)
	{
		Experience += experience;
		Level = Experience / 100;
	}
}
