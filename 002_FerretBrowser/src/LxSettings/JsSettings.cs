/*
 * Handles messages from a settings web page, chosen by action name, and sends results back to that
 * page as JavaScript calls on a stored frame. send first resolves the frame, falling back to the
 * current browser's main frame. It then lets SaveToDb store the actions listed in saveListAction
 * and return early. Other actions do one of these: open folder pickers, dialogs or tabs through
 * MainForm.Instance.InvokeEx; write keys through GlobalConfig; or rewrite JSON files under the
 * settings path. Replies go through ChangedCallback or InvokeNamedCallback, and both do nothing
 * while the frame is null.
 */
using FerretBrowser.Common;
using FerretBrowser.Forms;
using FerretBrowser.LxAccount;
using FerretBrowser.MyHelper;
using Helper;
using Helper.AlvoLin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FerretBrowser.LxSettings
{
    public class JsSettings
    {
        public prefs prefs => mPrefs;

        public homepage homepage => mHomepage;

        public Account account => mAccount;

        /// <summary>
        /// 需要立即保存的项
        /// </summary>
        string[] saveListAction = new string[] {
            "defaultZoomFactorAction",
            "defaultFontSizeAction"
        };

        /// <summary>
        /// Target of every script evaluation. If it is null when send starts, it is filled from the
        /// current browser's main frame and then kept until SetFrame replaces it.
        /// </summary>
        CefSharp.IFrame mFrame;
        public void SetFrame(CefSharp.IFrame frame)
        {
            // A frame set here stops send from looking up the current browser's frame.
            this.mFrame = frame;
        }

        prefs mPrefs = new prefs();
        homepage mHomepage = new homepage();
        Account mAccount = new Account();

        /// <summary>
        /// 立即保存
        /// </summary>
        /// <param name="Action"></param>
        /// <param name="objs"></param>
        private bool SaveToDb(string Action, List<object> objs = null) {
            // Returns true, which makes send return at once, only when Action matches a listed
            // name and objs has at least one item; that first item is stored as the key's value. A
            // listed action with null or empty objs falls through and returns false.
            foreach (string action in saveListAction) {
                if (Action == action && objs?.Count >= 1) {
                    GlobalConfig.WriteKey(Action, objs[0].ToString());

                    //恢复下拉
                    if (action== "defaultZoomFactorAction") {
                        // The zoom selector file holds rows whose index 1 is a value and whose
                        // index 2 is a selected flag. After the rewrite only rows matching the new
                        // value are flagged, so fetchPrefs later sends a dropdown showing the
                        // saved choice. Example: a new value "1.25" sets the "1.25" row to true
                        // and clears a row "1" that was true.
                        string jsName = "BrowserOptions.setupPageZoomSelector";
                        var path = Helper.FileHelper.SettingsPath + "\\"+ jsName + ".json";
                        var text = Helper.FileHelper.FileToString(path);
                        var files = JArray.Parse(text);
                        foreach (var file in files) {
                            if (objs[0].ToString() == file[1].ToString()) {
                                file[2] = true;
                            }
                            else if ((bool)file[2]) {
                                file[2] = false;
                            }
                        }
                        text = JsonTableHelper.ToJSON(files);
                        Helper.FileHelper.WriteText(path,text);
                    }
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Shows a folder picker through the main form and calls action only when the user presses
        /// OK. Cancelling gives no callback, and any exception is swallowed, which also gives no
        /// callback.
        /// </summary>
        private void SelectedPath(Action<string> action, string Description = "下载内容保存位置", string InitPath = null)
        {
            MainForm.Instance.InvokeEx(() =>
            {
                try
                {
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.Description = Description; //设置此对话框的描述,为null则不显示
                    // InitPath preselects a folder only when it is not empty.
                    if (!InitPath.isEmpty())
                    {
                        dialog.SelectedPath = InitPath; //默认路径
                    }
                    if (dialog.ShowDialog() == DialogResult.OK)//打开dialog窗口
                    {
                        string path = dialog.SelectedPath;
                        action?.Invoke(path);
                    }
                }
                catch (Exception)//种文件夹操作错误。
                {

                }

            });

        }

        /// <summary>
        /// 打开主页
        /// </summary>
        private void OpenHomePage()
        {
            // The home page is the data API URL from the remote config, opened in a new tab.
            this.OpenUrl(GlobalConfig.RemoteConfig.DataApiUrl);
        }

        /// <summary>
        /// 打开历史
        /// </summary>
        private void OpenHistory()
        {
            OpenUrl(Constants.HistoryUrl);
        }

        /// <summary>
        /// 打开URL
        /// </summary>
        private void OpenUrl(string url)
        {
            // Tab creation runs through InvokeEx on the main form; any exception is ignored, so a
            // failed open never reaches send.
            MainForm.Instance.InvokeEx(() =>
            {
                try
                {
                    MainForm.Instance.AddNewBrowserTab(url, true);

                }
                catch (Exception)
                {

                }

            });
        }

        /// <summary>
        /// Loads the same preferences file that fetchPrefs sends to the page; callers change it and
        /// write it back to that path.
        /// </summary>
        SettingEntity GetSettingEntity() {
            var text = Helper.FileHelper.FileToString(Helper.FileHelper.SettingsPath + "\\Preferences.prefsFetchedCallback.json");
            var jobj = Helper.JsonHelper.JsonStringToObj<SettingEntity>(text);
            return jobj;
        }

        /// <summary>
        /// 给JS页面发送信息
        /// </summary>
        /// <param name="Action">行为</param>
        /// <param name="objs">参数</param>
        public void send(string Action, List<object> objs = null)
        {
            // The lookup runs only when no frame is stored yet, so a frame found earlier keeps
            // receiving script.
            if (mFrame == null) {
                mFrame = MainForm.Instance.CurBrowser?.MainFrame;
            }
            
            var settingFile = Helper.FileHelper.SettingsPath + "\\Preferences.prefsFetchedCallback.json";
            // Actions handled by SaveToDb end here. defaultFontSizeAction only reaches its empty
            // branch below when objs is null or empty.
            if (SaveToDb(Action, objs)) {
                return;
            }

            if (Action == "selectDownloadLocation")
            {
                SelectedPath((string path) => {

                    //保存配置
                    var jobj = GetSettingEntity();
                    jobj.Common.DownloadDefaultDirectory.value = path;
                    var jstr = MyHelper.JsonTableHelper.ToJSON(jobj);
                    Helper.FileHelper.WriteText(settingFile, jstr);

                    //立即生效
                    SettingHelper.DefaultSavePath = path;
                    var value = JsonConvert.SerializeObject(jobj.Common.DownloadDefaultDirectory);
                    var arg = $"[\"Common.DownloadDefaultDirectory\"," + value + "]" ;
                    ChangedCallback("Preferences.prefsChangedCallback", arg);
                }, "下载内容保存位置", CommonSettings.DefaultSavePath);
                
            }
            else if (Action == "selectSnapLocation")
            {
                // The snapshot path is applied to SettingHelper and reported to the page as
                // {change:false,value:path}. This branch does not write it into the preferences
                // file.
                SelectedPath((string path) => {
                    //立即生效
                    SettingHelper.PictureSavePath = path;
                    object toFile = new { change = false, value = path };
                    var value = JsonConvert.SerializeObject(toFile);
                    var arg = $"[\"Snap.PictureSavePath\",{value}]";
                    ChangedCallback("Preferences.prefsChangedCallback", arg);

                }, "截屏图片保存位置", SettingHelper.PictureSavePath);
            }
            else if (Action == "changeCacheDirectory")
            {
                // The cache directory follows the same pattern: it is applied at once and reported
                // to the page, without writing the preferences file here.
                SelectedPath((string path) => {

                    //立即生效
                    SettingHelper.CacheStoreDirectory = path;
                    object toFile = new { change=false, value =path };
                    var value = JsonConvert.SerializeObject(toFile);
                    var arg = $"[\"Advanced.CacheStoreDirectory\",{value}]";
                    ChangedCallback("Preferences.prefsChangedCallback", arg);

                }, "缓存文件位置", SettingHelper.CacheStoreDirectory);
            }
            else if (Action == "clearBrowserData")
            {
                // The clear-data dialog is shown modally through the main form.
                MainForm.Instance.InvokeEx(() =>
                {
                    frmClearData form = new frmClearData();
                    form.ShowDialog();
                });
            }
            else if (Action == "setDefaultSearchEngine")
            {
                GlobalConfig.WriteKey("DefaultSearchEngineIndex", objs[0].ToString());
                // 地址栏和搜索框按 SearchEngines.IsDefault 选引擎: 把序号所指的一个(设置页的引擎列表按 ID 排)
                // 设为默认, 地址栏即刻改用, 搜索框在下次启动时
                var engines = (entity.SearchEngines)entity.SearchEngines.getInstanceSingle();
                var all = engines.GetAll().Cast<entity.SearchEnginesEntity>().OrderBy(en => en.ID).ToList();
                // objs[0] indexes the list sorted by ID, so "2" selects the third engine. Every
                // engine is updated so that only the chosen one is flagged, and the global search
                // URL switches to its address.
                var chosen = all[objs[0].ToString().toInt()];
                foreach (var en in all)
                {
                    engines.Update(en.ID, en == chosen);
                }
                GlobalConfig.SearchURL = chosen.netaddr;
            }
            else if (Action == "getSupportedDownloadTools")
            {
                // The first argument names the page function to call. The reply is a fixed array
                // of two tool values.
                string callbackName = (string)objs[0];

                string json = "[{\"value\":1},{\"value\":2}]";

                InvokeNamedCallback(callbackName, json);
            }
            else if (Action == "fetchPrefs")
            {
                // A full fetch sends four calls in this order: the stored preferences, then the
                // search engines with the saved default index ("0" when unset), then the font size
                // (16 when unset), then the zoom selector rows that SaveToDb keeps in sync.
                string callbackName = (string)objs[0];
                if (callbackName == "Preferences.prefsFetchedCallback")
                {
                    var json = Helper.FileHelper.FileToString(Helper.FileHelper.SettingsPath + "\\" + callbackName + ".json");
                    mFrame?.EvaluateScriptAsync($"{callbackName}({json});");

                    callbackName = "BrowserOptions.updateSearchEngines";
                    json = Helper.FileHelper.FileToString(Helper.FileHelper.SettingsPath + "\\" + callbackName + ".json");
                    var DefaultSearchEngineIndex = GlobalConfig.ReadKey("DefaultSearchEngineIndex","0");
                    // The index text goes into the script as is, followed by false as a third
                    // argument.
                    mFrame?.EvaluateScriptAsync($"{callbackName}({json},{DefaultSearchEngineIndex},false);");

                    callbackName = "BrowserOptions.setFontSize";
                    Default_font_size default_font_size = new Default_font_size();
                    default_font_size.value = GlobalConfig.ReadKey("defaultFontSizeAction", "16").toInt();
                    mFrame?.EvaluateScriptAsync($"{callbackName}({default_font_size.ToJson()});");
                    
                    callbackName = "BrowserOptions.setupPageZoomSelector";
                    json = Helper.FileHelper.FileToString(Helper.FileHelper.SettingsPath + "\\" + callbackName + ".json");
                    mFrame?.EvaluateScriptAsync($"{callbackName}({json});");
                }
                else if (callbackName == "BrowserOptions.updateSearchEngines")
                {
                    // A search-engine-only fetch repeats the second call of the full fetch.
                    var json = Helper.FileHelper.FileToString(Helper.FileHelper.SettingsPath + "\\" + callbackName + ".json");
                    var DefaultSearchEngineIndex = GlobalConfig.ReadKey("DefaultSearchEngineIndex","0");
                    mFrame?.EvaluateScriptAsync($"{callbackName}({json},{DefaultSearchEngineIndex},false);");
                }
            }
            else if (Action == "observePrefs")
            {

            }
            else if (Action == "coreOptionsInitialize")
            {
                
            }
            else if (Action == "defaultFontSizeAction")
            {
                
            }
            else if (Action == "setBooleanPref")
            {
                // Stores "1" or "0" under the key named by the page; objs[1] must be a boxed bool
                // for the cast.
                GlobalConfig.WriteKey(objs[0].ToString(), (bool)objs[1]?"1":"0");
                return;
            }
            else if (Action == "setIntegerPref")
            {
                // Every integer pref is first stored as text, or as an empty string when the value
                // is null. Two keys are then also applied elsewhere.
                var key = objs[0].ToString();
                var value = objs[1]?.ToString()??"";
                //key保存到ini
                GlobalConfig.WriteKey(key, value);
                //key要单独处理的
                if (key == "Snap.AutoSaveFormat")
                {
                    //浏览器截屏保存格式
                    //保存配置
                    var jobj = GetSettingEntity();
                    // The cast needs objs[1] to be a boxed int. The format is also written into
                    // the preferences file, so the next fetchPrefs sends it to the page.
                    jobj.Snap.AutoSaveFormat.value = (int)objs[1];
                    var jstr = MyHelper.JsonTableHelper.ToJSON(jobj);
                    Helper.FileHelper.WriteText(settingFile, jstr);
                }
                else if (key== "webkit.webprefs.default_fixed_font_size"){
                    //默认固定字体大小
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
        /// Builds the script text cmd(args), so args must already be valid JavaScript, such as the
        /// JSON array strings built in send.
        /// </summary>
        private void ChangedCallback(string cmd ,string args)
        {
            mFrame?.EvaluateScriptAsync($"{cmd}({args});");
        }

        /// <summary>
        /// 按名称(可带点号)调用页面中的回调函数
        /// </summary>
        private void InvokeNamedCallback(string callbackName, string args)
        {
            // The name is JSON-encoded into a string literal. The script walks down from window
            // through the dot-separated parts and calls the last part with args, so "A.b" calls
            // window.A.b(args).
            var name = JsonConvert.SerializeObject(callbackName ?? "");
            mFrame?.EvaluateScriptAsync("(function(n,a){var p=n.split('.'),o=window;for(var i=0;i<p.length-1;i++){o=o[p[i]];}o[p[p.length-1]](a);})(" + name + "," + args + ");");
        }
    }
}
