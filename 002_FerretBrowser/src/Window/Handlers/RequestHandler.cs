/*
 * Tracks, per browser identifier, the URL the main frame is navigating to. OnBeforeBrowse records
 * it, and OnResourceRedirect follows redirects of exactly that request. OnResourceResponse
 * compares each main-frame response's request URL with the recorded one to pick out the main
 * document and classify its status code. The other callbacks relay to events, and the handler's
 * own return values let every navigation and load go ahead.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using CefSharp;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 请求回调: 转发资源加载的各个阶段; 主文档(主框架正在打开的网址)的响应为 404 时通知 FileNotFound,
    /// 为 502/503/504 (服务器连不上) 时通知 CannotConnect
    /// </summary>
    public class RequestHandler : IRequestHandler
    {
        public delegate void BeforeResourceLoadHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request);
        public delegate void ResponseHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        public delegate void ResourceRedirectHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        public delegate void ResourceLoadCompleteHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);

        public event BeforeResourceLoadHandler BeforeResourceLoad;
        public event ResponseHandler FileNotFound;
        public event ResponseHandler CannotConnect;
        public event ResourceRedirectHandler ResourceRedirect;
        public event ResourceLoadCompleteHandler ResourceLoadCompleteEvent;

        // 每个浏览器主框架正在打开的网址 (Identifier -> url)
        private readonly ConcurrentDictionary<int, string> mainUrls = new ConcurrentDictionary<int, string>();

        public RequestHandler(Form form)
        {
        }

        private bool IsMainDocument(IBrowser browser, IFrame frame, IRequest request)
        {
            // All the checks must hold, so a subframe, a subresource or a request whose URL
            // differs from the recorded one gives false.
            return browser != null && frame != null && frame.IsMain
                && mainUrls.TryGetValue(browser.Identifier, out var url) && url == request.Url;
        }

        public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            // Each main-frame navigation overwrites that browser's entry. Returning false lets the
            // navigation go ahead.
            if (browser != null && frame != null && frame.IsMain)
                mainUrls[browser.Identifier] = request.Url;
            return false;
        }

        // 只对带表单数据(POST)的请求通知
        public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            // Requests with no post data, such as plain GETs, continue without notifying.
            if (request.PostData != null)
                BeforeResourceLoad?.Invoke(browserControl, browser, frame, request);
            return CefReturnValue.Continue;
        }

        public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
            bool isMain = IsMainDocument(browser, frame, request);
            ResourceRedirect?.Invoke(browserControl, browser, frame, request, response, ref newUrl);
            if (isMain)
                mainUrls[browser.Identifier] = newUrl;
        }

        public bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            if (IsMainDocument(browser, frame, request))
            {
                int code = response.StatusCode;
                // For example, 404 raises FileNotFound, 503 raises CannotConnect, and 500 or 200
                // raises neither.
                if (code == 404)
                    FileNotFound?.Invoke(browserControl, browser, frame, request, response);
                else if (code == 502 || code == 503 || code == 504)
                    CannotConnect?.Invoke(browserControl, browser, frame, request, response);
            }
            // Returning false lets the response continue unchanged.
            return false;
        }

        public void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            ResourceLoadCompleteEvent?.Invoke(browserControl, browser, frame, request, response, status, receivedContentLength);
        }
    }
}
