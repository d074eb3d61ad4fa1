/*
 * Deep-copies any object by writing it to JSON and reading a new instance back.
 */
using Newtonsoft.Json;

namespace KiltaMobiili.AppComponents
{
    public static class SystemExtension
    {
        public static T Clone<T>(this T source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
