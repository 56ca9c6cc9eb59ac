/*
 * Builds request envelopes and HTTP clients for the sync classes. CreateCommonParamBean serializes
 * the bean to JSON, AES-encrypts it with the key from getCsPassword, gzips the bytes into
 * bytesdata with IsZip set, and leaves data null.
 */
using Helper;
using System;
using System.Net;
using System.Net.Http;

namespace FerretBrowser.SyncData
{
    public class SyncUtil
    {
        public static HelperBean.CommonParamBean CreateCommonParamBean(HelperBean.ParamsType paramsType, HelperBean.BaseParamBean bpb)
        {
            HelperBean.CommonParamBean cpb = new HelperBean.CommonParamBean();
            cpb.IsWinXp = true;
            bpb.IsWinXp = true;
            var json = Helper.JsonHelper.ObjToJsonString(bpb);
            cpb.bytesdata = AesUtil.EncryptToBytes(json, AesUtils.getCsPassword());
            cpb.bytesdata = GZipUtils.Compress(cpb.bytesdata);
            cpb.IsZip = true;
            // Offsets the bean's timestamp: a bean stamped 1000 yields an envelope stamped 1002.
            cpb.currentTimeMillis = bpb.currentTimeMillis + 2;
            cpb.pType = paramsType;
            cpb.data = null;
            return cpb;
        }

        public static System.Net.Http.HttpClient CreateHttpClient(string BaseUrl = null, int TimeoutMinutes = 5)
        {
            HttpClientHandler hch = new HttpClientHandler();
            hch.AutomaticDecompression = DecompressionMethods.GZip;
            var client = new System.Net.Http.HttpClient(hch, true);
            // A null or empty BaseUrl falls back to the remote DataApiUrl. The handler is disposed
            // with the client, and gzip responses are decompressed automatically.
            client.BaseAddress = new Uri(BaseUrl.isEmpty(false) ? Common.GlobalConfig.RemoteConfig.DataApiUrl : BaseUrl);
            client.Timeout = TimeSpan.FromMinutes(TimeoutMinutes);
            return client;
        }
    }

}
