namespace HelperUser
{
    /// <summary>
    /// The signed-in user the account API's Login returns (GlobalConfig key LoginUser).
    /// </summary>
    public class User
    {
    }

    /// <summary>
    /// The user of the account site (GlobalConfig key AppUser).
    /// </summary>
    public class ApplicationUser
    {
        public string Id;
        public string UserName;
    }
}
