/*
 * Wraps Newtonsoft.Json; Deserialize never throws and returns default(T) for null input or any
 * parse failure.
 */
using System;
using Newtonsoft.Json;

namespace EvbeNex.Core.Helpers.Static
{
    public static class JsonHelper
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T Deserialize<T>(string value)
        {
            // default(T) is null for reference types and zero for numbers, so a failed parse
            // cannot be told apart from a genuine zero.
            var obj = default(T);
            try
            {
                if (value != null)
                {
                    obj = JsonConvert.DeserializeObject<T>(value, new JsonSerializerSettings
                    {
                        DateFormatHandling = DateFormatHandling.IsoDateFormat
                    });
                }
            }
            catch (Exception)
            {
                // do nothing
            }
            return obj;
        }
    }
}
