/*
 * Launches an external download manager from the application data folder with a flag-style command
 * line, keeping its Process object in DLCommon. Once the manager's window handle is known,
 * DLCommon talks to that window through posted or copied messages. StartUpdate reuses BriteVoStart
 * for update checks.
 */
using Helper;
using System;
using System.Diagnostics;
using System.Text;

namespace FerretBrowser.Common
{
    /// <summary>
    /// 启动下载管理器 BriteVo(AppData\BriteVo.exe)。下载项已由浏览器写入 ChromeDownLoadJson,
    /// -guid= 指明是哪一项; 其余参数照传。程序不在时返回 null。
    /// </summary>
    public static class BriteVoProxy
    {
        public static Process BriteVoStart(string args, bool isUpdate, string referer = null, string fileName = null,
            bool isSilent = false, bool isHide = false, bool isChrome = false)
        {
            // Flags are appended in a fixed order after args. For example, args "-guid=x" with
            // isSilent gives "-guid=x -silent" after Trim.
            var sb = new StringBuilder(args ?? "");
            if (isUpdate) sb.Append(" -update");
            if (referer.NoEmpty()) sb.Append(" -referer=\"" + referer + "\"");
            if (fileName.NoEmpty()) sb.Append(" -file=\"" + fileName + "\"");
            if (isSilent) sb.Append(" -silent");
            if (isHide) sb.Append(" -hide");
            if (isChrome) sb.Append(" -chrome");
            // The command line is built before this check, but nothing starts when the executable
            // is absent.
            if (!FileHelper.IsExistFile(FileHelper.BriteVoFullPath))
                return null;
            // Disposes only the previous Process object, which does not end that program.
            DLCommon.ReleaseBritevoProcess();
            return DLCommon.BritevoProcess = FileHelper.ProcessStart(FileHelper.AppDataPath, FileHelper.BriteVoFullPath, sb.ToString().Trim());
        }
    }

    /// <summary>
    /// 与下载管理器窗口之间的消息。BriteVoHandle 由它发来的消息(1124/1128/1130/1131)的 LParam 得到;
    /// user32 只在 Windows 上有, 别处 wApi 返回 false, 不影响其他功能。
    /// </summary>
    public static class DLCommon
    {
        /// <summary>
        /// Zero until the manager reports its window. While it is zero, SendMessage returns false
        /// without sending anything.
        /// </summary>
        public static IntPtr BriteVoHandle { get; set; } = IntPtr.Zero;
        internal static Process BritevoProcess;

        /// <summary>
        /// 把本窗口句柄放在 LParam 里发给下载管理器; 给了 text 时用 WM_COPYDATA 带上文字(dwData 为 msg)。
        /// </summary>
        public static bool SendMessage(int msg, IntPtr handle, string text = null)
        {
            if (BriteVoHandle == IntPtr.Zero)
                return false;
            if (text != null)
                return BriteVoHandle.SendString(text, msg) != IntPtr.Zero;
            // The handle is narrowed to an int for LParam, and unchecked keeps that conversion
            // from throwing in a checked build. Posting returns without waiting for the manager.
            return wApi.PostMessage(BriteVoHandle, msg, 0, unchecked((int)handle.ToInt64()));
        }

        public static void ReleaseBritevoProcess()
        {
            BritevoProcess?.Dispose();
            BritevoProcess = null;
        }

        /// <summary>
        /// 检查新版本由下载管理器完成; byUser 为菜单里手动检查。
        /// </summary>
        public static void StartUpdate(bool byUser)
        {
            // An automatic check passes no extra argument besides the update flag.
            BriteVoProxy.BriteVoStart(byUser ? "-manual" : string.Empty, true);
        }
    }
}
