/// <summary>
/// Holds a user's account data behind plain get/set properties, with two constructors that leave
/// the fields in different starting states.
/// </summary>
public class DtoUser
{
	private string _userid;
	private string _username;
	private string _email;
	private int _highscore;
	private int _state;
	private int _dataversion;

	public DtoUser() 
	{
		_userid = null;
		_username = null;
		_email = null;
		_highscore = 0;
		// State starts at -1 here, but only in this constructor.
		_state = -1;
		_dataversion = 0;
	}
	/// <summary>
	/// This constructor sets only name and email, so UserId stays null and State takes the field
	/// default 0, not the -1 the parameterless constructor gives.
	/// </summary>
	public DtoUser(string username, string email)
	{
		_username = username;
		_email = email;
	}

	public string UserId
	{
		get { return _userid; }
		set { _userid = value; }
	}
	public string UserName
	{
		get { return _username; }
		set { _username = value; }
	}
	public string Email
	{
		get { return _email; }
		set { _email = value; }
	}
	public int HighScore
	{
		get { return _highscore; }
		set { _highscore = value; }
	}
	public int State
	{
		get { return _state; }
		set { _state = value; }
	}
	public int DataVersion
	{
		get { return _dataversion; }
		set { _dataversion = value; }
	}
}
