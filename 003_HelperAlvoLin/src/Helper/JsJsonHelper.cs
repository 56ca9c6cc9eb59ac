using System.Web.Script.Serialization;

namespace Helper
{
    /// <summary>
    /// JSON text to and from objects with JavaScriptSerializer; nested JSON objects read into
    /// object-typed members come back as Dictionary&lt;string, object&gt;.
    /// </summary>
    public static class JsJsonHelper
    {
        public static T JSONToObject<T>(this string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }
        public static string ObjectToJson(object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }
    }
}
