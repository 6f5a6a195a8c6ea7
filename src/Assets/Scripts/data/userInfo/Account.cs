/// <summary>
/// Holds six string account fields; the constructor sets each to an empty string so none starts out
/// null.
/// </summary>
public class Account
{
	public string username;

	public string password;

	public string email;

	public string phone;

	public string question;

	public string answer;

	public Account()
	{
		username = string.Empty;
		password = string.Empty;
		email = string.Empty;
		phone = string.Empty;
		question = string.Empty;
		answer = string.Empty;
	}
}
