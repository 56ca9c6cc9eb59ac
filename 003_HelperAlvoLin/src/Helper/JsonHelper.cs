using Newtonsoft.Json;

namespace Helper
{
    /// <summary>
    /// JSON text to and from objects with Newtonsoft.Json.
    /// </summary>
    public static class JsonHelper
    {
        public static T JsonStringToObj<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        public static string ObjToJsonString<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        public static string ToJson(this object obj)
        {
            return obj.ObjToJsonString();
        }
    }
}
