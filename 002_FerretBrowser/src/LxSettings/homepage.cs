/*
 * Page-callable restore that passes true to the given JavaScript callback and does nothing without
 * one.
 */
using CefSharp;

namespace FerretBrowser.LxSettings
{
    public class homepage
    {

        public void restore(IJavascriptCallback callback = null)
        {
            var data = true;
            if (callback != null)
            {
                callback.ExecuteAsync(data);
            }

        }
    }
}
