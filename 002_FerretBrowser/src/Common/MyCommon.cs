using FerretBrowser.MyHelper;
using System;
using System.Data.SQLite;

namespace FerretBrowser.Common
{
    public class MyCommon
    {
        /// <summary>
        /// Releases what was used for one query, as SQLiteHelper.FreeDbMem does.
        /// </summary>
        public static void FreeDbMem(SQLiteConnection cn, SQLiteCommand cmd, SQLiteDataReader reader)
        {
            SQLiteHelper.FreeDbMem(cn, cmd, reader);
        }

        /// <summary>
        /// Removes prefix from the start of str, e.g. "www.qq.com" with "www." gives "qq.com".
        /// </summary>
        public static string DelPrefix(string str, string prefix)
        {
            return str != null && str.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? str.Substring(prefix.Length) : str;
        }
    }
}
