// Stand-in for the JsonFx.Json plug-in, handing on to Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value) => JsonConvert.DeserializeObject<T>(value);
        public static object Deserialize(string value, Type type) => JsonConvert.DeserializeObject(value, type);
    }

    public static class JsonWriter
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);
    }
}
