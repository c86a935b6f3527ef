/// <summary>
/// Holds one player's session state as a mutable data object: ids, name, two timestamps, position
/// and jump target, experience, death and host flags, skin and flag ids, and several string fields.
/// The constructor gives every property a starting value, so none of the four strings starts as
/// null.
/// </summary>
public class DtoGameSessionUser
{
	public DtoGameSessionUser()
	{
		// Both ids start at -1, not 0.
		this.UserId = -1;
		this.RoomId = -1;
		this.UserName = string.Empty;
		this.LastTimeChanged = 0.0;
		this.TimeStamp = 0.0;
		this.PosX = 0f;
		this.PosY = 0f;
		this.IsJumped = false;
		this.PosJumpX = 0f;
		this.PosJumpY = 0f;
		this.BugExp = 0f;
		this.YouDie = false;
		this.InfoBOTRef = string.Empty;
		this.ImHost = false;
		this.BugSkinId = 0;
		this.ListBotRefArea = string.Empty;
		this.TimeOfRoom = 0f;
		// LocalUserId starts at 50, unlike the other numeric properties, which start at zero.
		this.LocalUserId = 50;
		this.BugSkinType = 0;
		this.BugFlagId = 0;
		this.ListUserIdKilled = string.Empty;
	}

	public int UserId { get; set; }

	public int RoomId { get; set; }

	public string UserName { get; set; }

	public double LastTimeChanged { get; set; }

	public double TimeStamp { get; set; }

	public float PosX { get; set; }

	public float PosY { get; set; }

	public bool IsJumped { get; set; }

	public float PosJumpX { get; set; }

	public float PosJumpY { get; set; }

	public float BugExp { get; set; }

	public bool YouDie { get; set; }

	public string InfoBOTRef { get; set; }

	public bool ImHost { get; set; }

	public int BugSkinId { get; set; }

	public int BugSkinType { get; set; }

	public string ListBotRefArea { get; set; }

	public float TimeOfRoom { get; set; }

	public int LocalUserId { get; set; }

	public int BugFlagId { get; set; }

	public string ListUserIdKilled { get; set; }
}
