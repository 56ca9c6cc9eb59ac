/*
 * One stored site account: the site name and address, the account name, Pwd with a salt value, and
 * a valid flag.
 */
namespace FerretBrowser.entity
{
    public class SiteAccountMangerEntity
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID;
        public string SiteName;
        public string NetAddr;
        public string AccountName;
        public string Pwd;
        public string salt;
        public bool valid;
    }
}
