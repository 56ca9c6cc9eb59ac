/*
 * Plain data holder with one public field for each part of a cookie entry: host, name, value,
 * path, time values, flags and an encrypted value.
 */
namespace Helper.LxModels
{
    public class cookies
    {
        public int creation_utc;
        public string host_key;
        public string name;
        public string value;
        public string path;
        public int expires_utc;
        public int secure;
        public int httponly;
        public int last_access_utc;
        public int has_expires;
        public int persistent;
        public int priority;
        public string encrypted_value;
        public int firstpartyonly;
    }
}
