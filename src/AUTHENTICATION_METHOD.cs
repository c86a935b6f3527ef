/// <summary>
/// How a player signs in to Firebase; AuthenticationController reports it back with each sign-in
/// result.
/// </summary>
public enum AUTHENTICATION_METHOD
{
	ANONYMOUS,
	FACEBOOK,
	GOOGLE,
	EMAIL_PASSWORD
}
