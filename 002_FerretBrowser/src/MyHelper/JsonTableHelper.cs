using Newtonsoft.Json;

namespace FerretBrowser.MyHelper
{
    public class JsonTableHelper
    {
        /// <summary>
        /// The settings objects and JSON arrays the settings page saves, as indented JSON text.
        /// </summary>
        public static string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.Indented);
        }
    }
}
