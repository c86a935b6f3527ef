/// <summary>
/// Bot snapshot: user id, X and Y position, experience and a death flag.
/// </summary>
public class RefBOTModel
{
	public int UserID { get; set; }

	public float PoX { get; set; }

	public float PoY { get; set; }

	public float BugExp { get; set; }

	public bool BugDie { get; set; }
}
