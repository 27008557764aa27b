// Stand-in for JsonFx (Pathfinding.Serialization.JsonFx), handing on to Newtonsoft.Json. Like
// JsonFx, the reader takes the first JSON value and ignores any text after it (the server's
// answers carry a tail); empty text, or a null first value, reads as null.
using System.IO;
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonReader
    {
        static readonly JsonSerializer serializer = JsonSerializer.Create();

        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.TrimStart().StartsWith("null")) return default(T);
            using (var reader = new JsonTextReader(new StringReader(value)))
                return serializer.Deserialize<T>(reader);
        }
        public static object Deserialize(string value) { return Deserialize<object>(value); }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
    }
}
