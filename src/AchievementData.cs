/*
 * One achievement of the table: its counter, the count that earns it, its cup and whether the
 * current user has got it.
 */

public class AchievementData
{
	/// <summary>
	/// 1-based; the launcher's got flags and the list UI index entries by ID minus one.
	/// </summary>
	public int ID;
	/// <summary>
	/// The counter that AddVarCount bumps; empty for a placeholder row that no counter reaches.
	/// </summary>
	public string VarName = string.Empty;
	/// <summary>
	/// The counter value that earns this achievement.
	/// </summary>
	public int Count;
	public string Name = string.Empty;
	public string Description = string.Empty;
	/// <summary>
	/// Cup shown when got: 1 cup C, 2 cup B, 3 copper.
	/// </summary>
	public int Kind;
	public bool IsGet;
}
