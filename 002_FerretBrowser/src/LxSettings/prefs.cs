/*
 * Preference calls for the page that return fixed values and store nothing. getStringPref returns
 * "test", getIntegerPref gives 0 and get gives "1"; the last two also pass their value to the
 * callback when one is supplied. observeAllPrefs ignores its argument.
 */
using CefSharp;

namespace FerretBrowser.LxSettings
{
    public class prefs
    {
        public prefs() { }

        public string getStringPref(string key)
        {
            return "test";
        }

        public void observeAllPrefs(object obj)
        {

        }

        public int getIntegerPref(IJavascriptCallback callback = null)
        {
            var data = 0;
            if (callback != null)
            {
                callback.ExecuteAsync(data);
            }
            return data;
        }

        public string get(string key, IJavascriptCallback callback = null)
        {
            var data = "1";
            if (callback != null)
            {
                callback.ExecuteAsync(data);
            }
            return data;
        }
    }
}
