using FerretBrowser.Common;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// The browser started once for the whole run, as Program.Main starts it, on a background STA
    /// thread; it stays open so that every test (and the data tests' events) reach a live window.
    /// </summary>
    static class App
    {
        static MainForm form;

        public static MainForm Form
        {
            get
            {
                lock (typeof(App))
                {
                    if (form == null)
                        Start();
                    return form;
                }
            }
        }

        static void Start()
        {
            TestDb.Init();
            // The program's folder (Application.ExecutablePath) is the test runner's here; the
            // build copies the program's files (bookmark\, history\, storage\) beside the tests instead.
            var dir = Path.GetDirectoryName(typeof(App).Assembly.Location);
            typeof(MainForm).Assembly.GetType("FerretBrowser.SchemeResourceUtil")
                .GetField("appPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
            typeof(MainForm).Assembly.GetType("FerretBrowser.SchemeHandler")
                .GetField("appPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir + "\\");
            // the settings files the program ships, put in the user's Settings folder as the install does
            foreach (var file in Directory.GetFiles("Settings", "*.json"))
                File.Copy(file, Path.Combine(Helper.FileHelper.SettingsPath, Path.GetFileName(file)));
            var splash = Path.Combine(TestDb.Home, "splash.png");
            new Bitmap(4, 4).Save(splash);
            GlobalConfig.WriteKey("SplashScreenImage", splash, true); // no picture from the web
            var ui = new Thread(() => typeof(MainForm).Assembly.GetType("FerretBrowser.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "--" } }))
            { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            TestDb.WaitFor(() => MainForm.Instance != null && Field<bool>(MainForm.Instance, "isLoadFinish"));
            form = MainForm.Instance;
            // the runner unloads the test domain at the end: the window's message loop ends first
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { form.Invoke(new Action(System.Windows.Forms.Application.ExitThread)); } catch (Exception) { } };
        }

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        public static T Field<T>(string name) => Field<T>(Form, name);

        /// <summary>Runs on the window's thread.</summary>
        public static void Ui(Action a) => Form.Invoke(a);
        public static T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        /// <summary>Calls a private member of the window on its thread, as its own handlers do.</summary>
        public static object Call(string method, params object[] args) =>
            Ui(() => typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Form, args));
    }
}
