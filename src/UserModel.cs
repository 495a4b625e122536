/// <summary>
/// Account name and password; the empty constructor leaves both null.
/// </summary>
public class UserModel
{
    public string userName;
    public string psw;

    public UserModel()
    {
    }

    public UserModel(string userName, string psw)
    {
        this.userName = userName;
        this.psw = psw;
    }
}
