/*
 * Extension management calls for the page that return fixed results and keep no state. get gives
 * "1" both to the callback and as its return value. install passes the ID and an empty error
 * string to the callback as a two-item array. setEnabled calls the callback with no arguments.
 */
using CefSharp;

namespace FerretBrowser.LxSettings
{
    /// <summary>
    /// 扩展管理
    /// </summary>
    public class management
    {

        public string get(string key, IJavascriptCallback callback = null)
        {
            var data = "1";
            if (callback != null)
            {
                callback.ExecuteAsync(data);
            }
            return data;
        }

        public void install(string ID, IJavascriptCallback callback = null)
        {
            var error = "";
            var data = new object[2] { ID, error };
            if (callback != null)
            {
                callback.ExecuteAsync(data);
            }
        }

        public void setEnabled(string ID,bool enable, IJavascriptCallback callback = null)
        {
            if (callback != null)
            {
                callback.ExecuteAsync();
            }
        }
    }
}
