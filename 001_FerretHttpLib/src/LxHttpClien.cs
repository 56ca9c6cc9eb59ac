/*
 * Extension methods post a value as JSON through an HttpClient and report outcomes only through
 * callbacks, since they return void. One variant hands a caller-supplied context to the success
 * callback. The other, on an HttpRequestException against a host starting with
 * "api.service.example", switches to a new client for "m.service.example" with the same timeout
 * and posts again. The factory builds clients with gzip decompression and a base address.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace Ferret.HttpLib
{
    /// <summary>
    /// 封装了自动重试的HttpClient
    /// </summary>
    public static class LxHttpClien
    {
        public static async void PostAsJsonAsyncExAsync<T>(this HttpClient client, string requestUri, T value, Action<HttpResponseMessage, object> action, object context = null, Action<Exception> onFailed = null)
        {
            // Exceptions from the post and from the success callback both end up in onFailed.
            try
            {
                var tempt = await client.PostAsJsonAsync(requestUri, value);

                action?.Invoke(tempt, context);


            }
            catch (Exception exp)
            {
                onFailed?.Invoke(exp);
            }
        }

        static Task<string> Test()
        {
            return new Task<string>(() => { return "hello"; });
        }


        public static async void PostAsJsonAsyncEx<T>(this HttpClient client, string requestUri, T value, Action<HttpResponseMessage> action, Action<Exception> onFailed = null)
        {
            for (; ; )
            {
                try
                {
                    var tempt = await client.PostAsJsonAsync(requestUri, value);
                    action?.Invoke(tempt);
                    break;
                }
                catch (Exception exp)
                {
                    // The replacement client's host does not start with the prefix, so a second
                    // failure goes to onFailed: at most one fallback attempt is made.
                    var hret = client.BaseAddress.DnsSafeHost;
                    if ( exp is HttpRequestException && hret.StartsWith("api.service.example"))
                    {
                        // Only the local variable changes; the caller's client keeps its own base
                        // address.
                        client = CreateHttpClient("http://m.service.example", client.Timeout);
                        continue;
                    }
                    
                    onFailed?.Invoke(exp);
                    break;
                }

            }
        }
        /// <summary>
        /// 创建了http客户端with gzip
        /// </summary>
        /// <param name="BaseUrl"></param>
        /// <param name="TimeoutMinutes"></param>
        /// <returns></returns>
        public static HttpClient CreateHttpClient(string BaseUrl, int TimeoutMinutes = 5)
        {

            // For example, the default 5 becomes a five-minute timeout.
            return CreateHttpClient(BaseUrl, TimeSpan.FromMinutes(TimeoutMinutes));

        }

        public static HttpClient CreateHttpClient(string BaseUrl, TimeSpan ts)
        {
            // The handler decompresses gzip responses before callbacks read them.
            var client = new HttpClient(new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip
            })
            {
                BaseAddress = new Uri(BaseUrl),
                Timeout = ts
            };




            return client;
        }

    }
}
