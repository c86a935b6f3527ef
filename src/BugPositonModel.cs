/// <summary>
/// Pairs a bug id with its Character, filled in by the two-argument constructor or set afterwards.
/// </summary>
public class BugPositonModel
{
	public int bugID { get; set; }

	public Character character { get; set; }

	public BugPositonModel()
	{
	}

	public BugPositonModel(int bugID, Character character)
	{
		this.bugID = bugID;
		this.character = character;
	}
}
