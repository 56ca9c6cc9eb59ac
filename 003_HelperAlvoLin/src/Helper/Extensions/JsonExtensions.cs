/*
 * Reads and replaces values in JSON by JSONPath, and keeps a process-wide cache of one settings
 * file for the settings extensions. GetValue(string) and SetValue treat the extended string as a
 * JSONPath, not as JSON. Each call reloads settingJson from settingFile unless a SetValue with
 * bSave false left unsaved edits. SetValue applies its change through ReplacePath and writes the
 * file at once unless saving is deferred. A deferred save is written later by SaveSettingFile.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Helper.Extensions
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Replaces every token matched by path with newValue and returns the possibly new root, so
        /// callers must use the returned token. The matches are put in a list first, so the tree is
        /// not changed while the query still walks it. A match that is the root itself has no
        /// parent to be replaced in, so the new token becomes the result instead. With no match,
        /// the root comes back unchanged.
        /// </summary>
        public static JToken ReplacePath<T>(this JToken root, string path, T newValue)
        {
            if (root == null || path == null)
                throw new ArgumentNullException();
            foreach (var value in root.SelectTokens(path).ToList())
            {
                if (value == root)
                    root = JToken.FromObject(newValue);
                else
                    value.Replace(JToken.FromObject(newValue));
            }
            return root;
        }
        /// <summary>
        /// Parses the text, replaces the matches and returns the JSON as text again;
        /// JToken.ToString gives indented output. Invalid JSON throws from JToken.Parse.
        /// </summary>
        public static string ReplacePath<T>(this string jsonString, string path, T newValue)
        {
            return ReplacePath(JToken.Parse(jsonString), path, newValue).ToString();
        }

        /// <summary>
        /// 取值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="root"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T GetValue<T>(this JToken root, string path)
        {
            if (root == null || path == null)
                return default(T);

            // Only the first match is used. A null root or path, or no match, gives default(T),
            // while a token that cannot convert to T throws.
            var token = root.SelectTokens(path).FirstOrDefault();
            return token == null ? default(T) : token.Value<T>();
        }

        /// <summary>
        /// 取值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T GetValue<T>(this string path, T defaultVal = default(T))
        {
            // The file is read again on each call unless SetValue(bSave false) left unsaved
            // changes in the cache, so edits made to the file by other writers are seen.
            T result = defaultVal;
            try
            {
                if (settingJson.isEmpty() || !unsaved)
                {
                    settingJson = FileHelper.FileToString(settingFile);
                }
                // Any failure, whether an unreadable file, bad JSON, a missing match or a failed
                // conversion, is caught and leaves result at defaultVal.
                result = JObject.Parse(settingJson).SelectTokens(path).FirstOrDefault().Value<T>();
            }
            catch (System.Exception)
            {
            }
            string ret = result?.ToString();
            string def = defaultVal?.ToString();
            // For string settings only, an empty stored value falls back to a non-empty default;
            // e.g. a stored "" with default "C:\\Downloads\\" returns the default. Other types
            // return the stored value as read.
            if (typeof(T).Name.Equals("String")&&ret.isEmpty()&&def.NoEmpty()) {
                ret = def;
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            return result;
        }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <param name="value"></param>
        /// <param name="bSave">是否保存到文件</param>
        public static void SetValue<T>(this string path, T value, bool bSave=true)
        {
            try
            {
                // Reloads from the file unless edits are pending, so pending edits from bSave
                // false are built on rather than lost.
                if (settingJson.isEmpty() || !unsaved)
                {
                    settingJson = FileHelper.FileToString(settingFile);
                }
                // A path that matches nothing leaves the JSON unchanged, so SetValue never creates
                // a new key. If reading or replacing throws, the exception is swallowed and
                // unsaved keeps its old value.
                settingJson = settingJson.ReplacePath(path, value);
                unsaved = !bSave;
                if(bSave)
                    SaveSettingFile();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 保存设置文件
        /// </summary>
        public static void SaveSettingFile() {
            // unsaved is not reset here, so after a deferred save later calls keep using the
            // cached text until a SetValue with bSave true clears the flag.
            if (!settingJson.isEmpty())
            {
                FileHelper.WriteText(settingFile, settingJson);
            }
        }
        /// <summary>
        /// This path is the same one SettingHelper uses for its Entity.
        /// </summary>
        private static string settingFile = FileHelper.SettingsPath + "\\Preferences.prefsFetchedCallback.json";
        /// <summary>
        /// The settings text is shared by every GetValue and SetValue call in the process.
        /// </summary>
        private static string settingJson=null;
        private static bool unsaved = false;
    }
}
