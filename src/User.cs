/// <summary>
/// Wraps a DtoUser record behind get and set methods for its id and name, and keeps one lazily
/// created shared User for GetInstance; the public constructors can still make separate instances.
/// </summary>
public class User
{
	private static User _instance;
	private DtoUser mUserData;

	public User()
	{
		mUserData = new DtoUser();
	}

	public User(string username, string email)
	{
		mUserData = new DtoUser(username,email);
	}

	public static User GetInstance()
	{
		// The first call builds the shared instance with the parameterless constructor, so later
		// calls return that same object.
		if(_instance == null)
        {
			_instance = new User();
        }
		return _instance;
	}

    //------------------------------------------------------------------
    #region METHODS
    public string GetUserId()
    {
		return mUserData.UserId;
    }

	public void SetUserId( string id)
    {
		mUserData.UserId = id;
    }

	public string GetUserName()
    {
		return mUserData.UserName;
    }

	public void SetUserName(string username)
    {
		mUserData.UserName = username;
    }

    #endregion
}
