/*
 * Entry point that keeps a single instance. A named mutex tells whether this process is first. A
 * later process writes its arguments to a shared file, signals a named event and exits. The first
 * process starts a background thread that calls OnMessageReceived on each signal, upgrades the
 * database and then runs the main form.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FerretBrowser.Common;

namespace FerretBrowser
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。只运行一个实例：再次启动时把参数写入 MainFormArgs，
        /// 通知已运行的实例（OnMessageReceived）后退出。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // frmMainMenu 注册的命令行为 "exe" -- "%1"
            if (args.Length > 0 && args[0] == "--")
                args = args.Skip(1).ToArray();
            // isFirst is false when another process already owns the mutex; the using block keeps
            // it owned for the whole run.
            using (var mutex = new Mutex(true, "FerretBrowser.MainForm", out bool isFirst))
            {
                // AutoReset: each Set releases one wait, so signals sent before the thread waits
                // again can merge into one.
                var received = new EventWaitHandle(false, EventResetMode.AutoReset, "FerretBrowser.MainFormArgs");
                if (!isFirst)
                {
                    // The file is written before the signal, so the running instance reads the new
                    // arguments.
                    Helper.FileHelper.WriteText(GlobalConfig.MainFormArgs, Helper.JsonHelper.ObjToJsonString(args));
                    received.Set();
                    return;
                }
                new Thread(() =>
                {
                    // Loops for the life of the process. It is a background thread, so it does not
                    // keep the process alive, and nothing is called while MainForm.Instance is
                    // null.
                    while (received.WaitOne())
                        MainForm.Instance?.OnMessageReceived();
                }) { IsBackground = true }.Start();

                Application.EnableVisualStyles();
                // Database upgrades run before the form is created.
                GlobalConfig.UpgradDataBase();
                GlobalConfig.UpdateDataBaseBySql();
                Application.Run(new MainForm(args));
            }
        }
    }
}
