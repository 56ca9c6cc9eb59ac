using Helper;
using System;

namespace FerretBrowser.Common
{
    public static partial class UrlUtil
    {
        /// <summary>
        /// True when url starts with the home page (or the second home page), ignoring case, as
        /// MainForm marks a bookmark's IsHomePage.
        /// </summary>
        public static bool isHomePage(this string url)
        {
            foreach (var hp in new[] { GlobalConfig.HomePage, GlobalConfig.HomePage2 })
            {
                if (hp.NoEmpty() && url.StartsWith(hp, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
