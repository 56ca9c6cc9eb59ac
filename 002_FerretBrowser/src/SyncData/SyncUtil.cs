/*
 * Builds the encrypted request envelope and the HttpClient that the sync classes use.
 */
using FerretBrowser.Common;
using Ferret.HttpLib;
using HelperBean;
using Helper;
using System;
using System.Net.Http;
using System.Net;

namespace FerretBrowser.SyncData
{
    public class SyncUtil
    {
        /// <summary>
        /// The bean is serialized to JSON, AES-encrypted with the key from getCsPassword, then
        /// GZip-compressed into bytesdata, and IsZip is set to match. data is cleared because the
        /// payload travels only in bytesdata. IsWinXp is set to false on the bean before
        /// serialization, so the serialized copy carries false too.
        /// </summary>
        public static CommonParamBean CreateCommonParamBean(ParamsType paramsType, BaseParamBean bpb)
        {
            CommonParamBean r = new CommonParamBean();
            bpb.IsWinXp = false;
            r.IsWinXp = false;
            var bpbStr = JsonHelper.ObjToJsonString(bpb);
            r.bytesdata = AesUtil.EncryptToBytes(bpbStr, AesUtils.getCsPassword());
            r.bytesdata = GZipUtils.Compress(r.bytesdata);
            r.IsZip = true;
            r.currentTimeMillis = bpb.currentTimeMillis + 2;
            r.pType = paramsType;
            r.data = null;
            return r;
        }

        /// <summary>
        /// A non-empty BaseUrl argument wins. Otherwise DataApiUrl is used when ApiOnline is set,
        /// else DataApiUrl2, and if that is empty too, DataApiUrl. Responses are GZip-decompressed
        /// automatically, and requests time out after TimeoutMinutes, 5 by default.
        /// </summary>
        public static HttpClient CreateHttpClient(string BaseUrl = null, int TimeoutMinutes = 5)
        {
            HttpClientHandler clientHandler = new HttpClientHandler();
            clientHandler.AutomaticDecompression = DecompressionMethods.GZip;
            BaseUrl = !(BaseUrl).isEmpty() ? BaseUrl : (GlobalConfig.RemoteConfig.ApiOnline ? GlobalConfig.RemoteConfig.DataApiUrl : GlobalConfig.RemoteConfig.DataApiUrl2);
            return new HttpClient(clientHandler) { BaseAddress = new Uri((!(BaseUrl).isEmpty() ? BaseUrl : GlobalConfig.RemoteConfig.DataApiUrl)), Timeout = TimeSpan.FromMinutes(TimeoutMinutes) };
        }
    }
}
