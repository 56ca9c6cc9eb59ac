/*
 * Fetches the remote configuration from the sync server, decrypts and parses it, and only then
 * saves the encrypted text and replaces GlobalConfig.RemoteConfig before calling back. It is async
 * void, so errors are logged here and never reach the caller.
 */
using FerretBrowser.Common;
using FerretBrowser.SyncData;
using Helper;
using lxApp.Bean;
using System;

namespace FerretBrowser
{
    public static class SyncServerInfo
    {
        /// <summary>
        /// 从同步服务器的 api/PCActiveConfig 取远程配置(AES 加密的 JSON, 与本地 PCActiveConfig 键同样保存),
        /// 存下并替换 GlobalConfig.RemoteConfig 后回调; 取不到或解不开时保留原配置, 不回调。
        /// </summary>
        public static async void GetPCActiveConfigAsync(Action<PCActiveConfig> callback)
        {
            try
            {
                using (var client = SyncUtil.CreateHttpClient())
                {
                    // The relative path is resolved against the client's BaseAddress.
                    var enc = await client.GetStringAsync("api/PCActiveConfig");
                    var config = AesUtils.Decrypt(enc)?.JsonStringToObj<PCActiveConfig>();
                    // A response that does not decrypt or parse to a config returns here without
                    // saving anything.
                    if (config == null)
                        return;
                    // The encrypted text is stored, as with the local key, only after it has
                    // decrypted successfully.
                    GlobalConfig.WriteKey("PCActiveConfig", enc, true);
                    GlobalConfig.RemoteConfig = config;
                    callback?.Invoke(config);
                }
            }
            catch (Exception ex)
            {
                // Network, decryption and parsing errors end here, and the callback is not called.
                LogUtil.WriteExcption(ex);
            }
        }
    }
}
