/*
 * Handles settings-page commands that the page script sends by name. send dispatches on the action
 * string and stores values through GlobalConfig and JSON files in the settings folder. It opens
 * folder dialogs and tabs on the main form's thread, and pushes results back by evaluating script
 * calls in a frame. The frame is set by SetFrame or, if still null when send first runs, taken
 * from the current browser's main frame. SaveToDb runs before the action chain, so the two actions
 * it lists return early once they are given an argument. The prefs, homepage and management
 * classes answer callbacks with fixed values.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using Helper;
using System.Windows.Forms;
using System.ComponentModel;
using FerretBrowser.Common;
using Helper.AccountLib;
using Newtonsoft.Json;
using FerretBrowser.LxModals;
using MyHelper;
using Helper.TaskLib;
using FerretBrowser.LxDownload;
using Newtonsoft.Json.Linq;
using Ferret.HttpLib.Downloader;
using System.Net.Http;
using Ferret.HttpLib;
using FerretBrowser.LxAccount;
using Helper.Net;
using FerretBrowser.LxProcess;
using System.Text.RegularExpressions;

namespace FerretBrowser.LxSettings
{
    public class JsSettings
    {
        /// <summary>
        /// Target frame for every script this class evaluates; while it is null, ChangedCallback
        /// and the callback replies do nothing.
        /// </summary>
        IFrame mFrame;
        public void SetFrame(IFrame frame)
        {
            this.mFrame = frame;
        }

        /// <summary>
        /// Actions whose first argument is stored directly in GlobalConfig under the action's own
        /// name.
        /// </summary>
        string[] saveListAction = new string[] { "defaultZoomFactorAction", "defaultFontSizeAction" };
        /// <summary>
        /// Returns true only when Action is one of saveListAction and objs holds at least one item.
        /// A listed action with null or empty objs returns false and falls through to the chain in
        /// send. For the zoom action it also rewrites the zoom selector JSON so that the matching
        /// row is the checked one.
        /// </summary>
        bool SaveToDb(string Action, List<object> objs = null)
        {
            foreach (string x in saveListAction)
            {
                if (Action == x)
                {
                    if (objs?.Count >= 1)
                    {
                        string val = objs[0].ToString();
                        GlobalConfig.WriteKey(Action, objs[0].ToString());
                        if (x == "defaultZoomFactorAction")
                        {
                            // 单选按钮是否选中,存储在BrowserOptions.setupPageZoomSelector.json中
                            string filename = "BrowserOptions.setupPageZoomSelector";
                            //定位到setting文件夹
                            string pathZoom = FileHelper.SettingsPath + @"\" + filename + ".json";
                            // Each array entry is read as a row with the option value at index 1
                            // and a checked flag at index 2. Values are compared as text against
                            // the argument's ToString.
                            var allText = FileHelper.FileToString(pathZoom);
                            var arr = JArray.Parse(allText);
                            foreach (var item in arr)
                            {
                                //checked
                                if (val == item[1].ToString())
                                {
                                    // For val 2, a row whose index-1 value prints as 2 becomes
                                    // checked and any previously checked row is cleared, leaving
                                    // one selection unless two rows print alike.
                                    item[2] = true;
                                }
                                else
                                {
                                    if ((bool)item[2])
                                        item[2] = false;
                                }
                            }
                            allText = MyHelper.JsonTableHelper.ToJSON(arr);
                            //写入settings
                            FileHelper.WriteText(pathZoom, allText);
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Shows a folder picker on the main form's thread, starting at InitPath when it is not
        /// empty. It passes the chosen path to action only when the user confirms with OK;
        /// cancelling calls nothing, and exceptions from the dialog or the action are swallowed.
        /// </summary>
        void SelectedPath(Action<string> action, string Description = "下载内容保存位置", string InitPath = null)
        {
            MainForm.Instance.InvokeEx(() =>
            {
                try
                {
                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.Description = Description;
                    if (!InitPath.isEmpty(false))
                    {
                        fbd.SelectedPath = InitPath;
                    }
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        var path = fbd.SelectedPath;
                        action?.Invoke(path);
                    }
                }
                catch(Exception ex)
                {

                }
            });
        }
        void OpenHomePage()
        {
            OpenUrl(Common.GlobalConfig.RemoteConfig.DataApiUrl);
        }
        void OpenHistory()
        {
            OpenUrl(Common.Constants.HistoryUrl);
        }
        /// <summary>
        /// Opens url in a new browser tab, marshalled onto the main form's thread; errors are
        /// swallowed.
        /// </summary>
        void OpenUrl(string url)
        {
            MainForm.Instance.InvokeEx(() =>
            {
                try
                {
                    // 创建一个新标签
                    MainForm.Instance.AddNewBrowserTab(url);
                }
                catch (Exception ex)
                {

                }
            });
        }

        /// <summary>
        /// Reads and deserializes the preferences JSON file fresh on each call, so changes to the
        /// returned object last only if the caller writes it back.
        /// </summary>
        SettingEntity GetSettingEntity()
        {
            var alvoLin = Helper.JsonHelper.JsonStringToObj<SettingEntity>(FileHelper.FileToString(FileHelper.SettingsPath + @"\Preferences.prefsFetchedCallback.json"));
            return alvoLin;
        }

        /// <summary>
        /// Entry point for page commands: Action picks the branch and objs carries its arguments in
        /// order. Branches that index objs[0] or objs[1] require those items to be present, and
        /// unknown actions do nothing.
        /// </summary>
        public void send(string Action, List<object> objs = null)
        {
            // Falls back once to the current browser's main frame; after that the cached frame is
            // reused even if another tab becomes current.
            if (mFrame == null)
            {
                mFrame = MainForm.Instance.CurBrowser?.MainFrame;
            }

            List<string> arr = new List<string>();
            if (objs != null && objs.Count > 0)
                foreach (var el in objs)
                {
                    if (el is string)
                        arr.Add(el as string);
                }

            string settingFile = FileHelper.SettingsPath + @"\Preferences.prefsFetchedCallback.json";

            // Stored-value actions end here. defaultFontSizeAction with no argument reaches the
            // early-return branch below, while defaultZoomFactorAction with no argument matches no
            // branch.
            if (SaveToDb(Action, objs))
                return;
            if (Action == "selectDownloadLocation")
            {
                // 默认下载位置
                this.SelectedPath((path) =>
                {
                    // 把位置保存到文件中
                    var settings = GetSettingEntity();
                    // Updates the preferences file and the runtime default save path, then tells
                    // the page through a prefsChangedCallback call whose second argument is the
                    // serialized setting object, so the page and the file stay in step.
                    settings.Common.DownloadDefaultDirectory.value = path;
                    string objJson = MyHelper.JsonTableHelper.ToJSON(settings);
                    FileHelper.WriteText(settingFile, objJson);
                    Helper.AlvoLin.SettingHelper.DefaultSavePath = path;
                    var valJson = Newtonsoft.Json.JsonConvert.SerializeObject(settings.Common.DownloadDefaultDirectory);
                    ChangedCallback("Preferences.prefsChangedCallback", "[\"Common.DownloadDefaultDirectory\"," + valJson + "]");
                }, "下载内容保存位置", Helper.CommonSettings.DefaultSavePath);
            }
            else if (Action == "selectSnapLocation")
            {
                // The snapshot path goes only to SettingHelper and to the page notification; the
                // preferences file is not written here.
                this.SelectedPath((path) =>
                {
                    //SnapLocation:开关
                    //SnapPath:目录地址
                    var obj = new
                    {
                        SnapLocation = false,
                        SnapPath = path
                    };
                    var jsonVal = JsonConvert.SerializeObject(obj);
                    Helper.AlvoLin.SettingHelper.PictureSavePath = path;
                    ChangedCallback("Preferences.prefsChangedCallback", string.Format("[\"Snap.PictureSavePath\",{0}]", jsonVal));
                }, "截屏图片保存位置", Helper.AlvoLin.SettingHelper.PictureSavePath);
            }
            else if (Action == "changeCacheDirectory")
            {
                this.SelectedPath((path) =>
                {
                    // The chosen cache directory is applied to SettingHelper before the page is
                    // notified with the path wrapped in an object.
                    Helper.AlvoLin.SettingHelper.CacheStoreDirectory = path;
                    var obj = new
                    {
                        SnapLocation = false,
                        SnapPath = path
                    };
                    var jsonVal = JsonConvert.SerializeObject(obj);
                    ChangedCallback("Preferences.prefsChangedCallback", string.Format("[\"Advanced.CacheStoreDirectory\",{0}]", jsonVal));
                }, "缓存文件位置", Helper.AlvoLin.SettingHelper.CacheStoreDirectory);
            }
            else if (Action == "clearBrowserData")
            {
                // 清除浏览数据
                MainForm.Instance.InvokeEx(() =>
                {
                    FerretBrowser.Forms.frmClearData clear = new Forms.frmClearData();
                    clear.ShowDialog();
                });
            }
            else if (Action == "setDefaultSearchEngine")
            {
                // 设置默认搜索引擎
                GlobalConfig.WriteKey("DefaultSearchEngineIndex", objs[0].ToString());
            }
            else if (Action == "getSupportedDownloadTools")
            {
                // The first argument must be a string naming the page function to call. It is
                // answered with a fixed two-item list, and only if IsCallbackName accepts the
                // name.
                string _callback = (string)objs[0];
                string val = "[{\"value\":1},{\"value\":2}]";
                if (IsCallbackName(_callback))
                    mFrame?.EvaluateScriptAsync(_callback + "(" + val + ");");
            }
            else if (Action == "fetchPrefs")
            {
                // Only two callback names are recognized; any other name falls out of the chain
                // without a reply.
                string _callback = (string)objs[0];
                if (_callback == "Preferences.prefsFetchedCallback")
                {
                    // File contents are pasted verbatim as the call's argument, so each of these
                    // settings files must hold a valid script literal such as a JSON array or
                    // object.
                    var allText = FileHelper.FileToString(FileHelper.SettingsPath + "/" + _callback + ".json");
                    mFrame?.EvaluateScriptAsync(_callback + "(" + allText + ");");

                    _callback = "BrowserOptions.updateSearchEngines";
                    allText = FileHelper.FileToString(FileHelper.SettingsPath + "/" + _callback + ".json");
                    // The stored index defaults to 0 when never set and is followed by false as
                    // the third argument of the call.
                    var DefaultSearchEngineIndex = Common.GlobalConfig.ReadKey("DefaultSearchEngineIndex", "0").toInt();
                    mFrame?.EvaluateScriptAsync(_callback + "(" + allText + "," + DefaultSearchEngineIndex + ",false);");

                    _callback = "BrowserOptions.setFontSize";
                    var o = new Default_font_size();
                    // The font size defaults to 16 and is wrapped in an object with a value field
                    // before being sent.
                    o.value = Common.GlobalConfig.ReadKey("defaultFontSizeAction", "16").toInt();
                    mFrame?.EvaluateScriptAsync(_callback + "(" + MyHelper.JsonTableHelper.ToJson(o) + ");");


                    _callback = "BrowserOptions.setupPageZoomSelector";
                    allText = FileHelper.FileToString(FileHelper.SettingsPath + "/" + _callback + ".json");
                    mFrame?.EvaluateScriptAsync(_callback + "("+ allText + ");");
                    return;
                }
                else if (_callback == "BrowserOptions.updateSearchEngines")
                {
                    var allText = FileHelper.FileToString(FileHelper.SettingsPath + "/" + _callback + ".json");
                    var DefaultSearchEngineIndex = Common.GlobalConfig.ReadKey("DefaultSearchEngineIndex", "0").toInt();
                    mFrame?.EvaluateScriptAsync(_callback + "(" + allText + "," + DefaultSearchEngineIndex + ",false);");
                    return;
                }
            }
            else if (Action == "observePrefs" || Action == "coreOptionsInitialize" || Action == "defaultFontSizeAction")
            {
                // These actions are accepted but need no work here.
                return;
            }
            else if (Action == "setBooleanPref")
            {
                // dnsPrefetchingEnabled
                // autoFill_enabled
                // https_upgrade_enabled
                // navigationPredictionEnabled
                // incognito_force
                // rememberPasswordsEnabled
                // caretBrowsingEnabled
                // doNotTrackEnabled
                GlobalConfig.WriteKey(objs[0].ToString(), (bool)objs[1] ? "1" : "0");
            }
            else if (Action == "setIntegerPref")
            {
                // The key is stored as text first, with a null second argument becoming an empty
                // string. Two keys also update other state, and both then unbox objs[1] as int,
                // which requires it to hold a boxed int.
                var key = objs[0].ToString();
                var val = objs[1]?.ToString() ?? "";
                GlobalConfig.WriteKey(key, val);
                if (key == "Snap.AutoSaveFormat")
                {
                    SettingEntity data = GetSettingEntity();
                    
                    data.Snap.AutoSaveFormat.value = (int)objs[1];
                    string objJson = MyHelper.JsonTableHelper.ToJSON(data);
                    FileHelper.WriteText(settingFile, objJson);
                }
                else if (key == "webkit.webprefs.default_fixed_font_size")
                {
                    Helper.AlvoLin.SettingHelper.default_font_size = (int)objs[1];
                }
            }
            else if (Action == "openhomepage")
            {
                this.OpenHomePage();
            }
            else if (Action == "openhistory")
            {
                this.OpenHistory();
            }
        }

        /// <summary>
        /// Builds "cmd(args);" and runs it in the frame; args must already be valid script argument
        /// text.
        /// </summary>
        private void ChangedCallback(string cmd, string args)
        {
            mFrame?.EvaluateScriptAsync(cmd + "(" + args + ");");
        }

        private static bool IsCallbackName(string name)
        {
            // Accepts one identifier, or a dotted chain of them, made of letters, digits,
            // underscore and dollar and not starting with a digit.
            // "Preferences.prefsFetchedCallback" passes, while "f(1)" or "a..b" fails, so nothing
            // but a name is placed before the parentheses.
            return name != null && Regex.IsMatch(name, @"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$");
        }

        /// <summary>
        /// Each property returns the single instance created with this object, so every read sees
        /// the same state.
        /// </summary>
        public prefs prefs { get { return mPrefs; } }
        prefs mPrefs = new prefs();
        public homepage homepage { get { return mHomepage; } }
        homepage mHomepage = new homepage();
        public FerretBrowser.LxAccount.Account account { get { return mAccount; } }
        FerretBrowser.LxAccount.Account mAccount = new FerretBrowser.LxAccount.Account();
        
    }

    public class prefs
    {
        public string getStringPref(string key)
        {
            return "test";
        }

        public void observeAllPrefs(object obj)
        {
        }

        /// <summary>
        /// Returns 0 and, when a callback is given, also sends 0 to it asynchronously.
        /// </summary>
        public int getIntegerPref(IJavascriptCallback callback = null)
        {
            var cbFunc = callback;
            int r = 0;
            cbFunc?.ExecuteAsync(r);
            return r;
        }

        /// <summary>
        /// Ignores key: it returns "1" and passes the same value to the callback if one is present.
        /// </summary>
        public string get(string key, IJavascriptCallback callback = null)
        {
            string r = "1";
            var cbFunc = callback;
            cbFunc?.ExecuteAsync(r);
            return r;
        }
    }
    public class homepage
    {
        /// <summary>
        /// Reports true to the callback when one is supplied.
        /// </summary>
        public void restore(IJavascriptCallback callback = null)
        {
            var cbFunc = callback;
            bool r = true;
            cbFunc?.ExecuteAsync(r);
        }
    }
    public class management
    {
        public string get(string key, IJavascriptCallback callback = null)
        {
            string r = "1";
            var cbFunc = callback;
            cbFunc?.ExecuteAsync(r);
            return r;
        }
        /// <summary>
        /// Echoes ID back to the callback, with an empty string as the second argument.
        /// </summary>
        public void install(string ID, IJavascriptCallback callback = null)
        {
            var cbFunc = callback;
            string val = "";
            cbFunc?.ExecuteAsync(ID, val);
        }
        public void setEnabled(string ID, bool enable, IJavascriptCallback callback = null)
        {
            var cbFunc = callback;
            cbFunc?.ExecuteAsync();
        }
    }
}
