// Stand-in for LitJson (not served by NuGet): JsonData, JsonMapper and JsonWriter, handing the parsing and writing to System.Text.Json.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    public class JsonData
    {
        private readonly JsonNode node;

        public JsonData(JsonNode node)
        {
            this.node = node;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(node.AsObject()[key] ?? throw new System.Collections.Generic.KeyNotFoundException(key)); }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(node.AsArray()[index]); }
        }

        public int Count
        {
            get { return node is JsonArray ? node.AsArray().Count : node.AsObject().Count; }
        }

        public static explicit operator string(JsonData data)
        {
            return data.node.GetValue<string>();
        }

        public static explicit operator int(JsonData data)
        {
            return data.node.GetValue<int>();
        }

        public string ToJson()
        {
            return node.ToJsonString();
        }

        // a scalar gives its plain text, as LitJson does
        public override string ToString()
        {
            if (node is JsonValue)
            {
                JsonElement element = node.GetValue<JsonElement>();
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
            return node.ToJsonString();
        }
    }

    public static class JsonMapper
    {
        /// <summary>
        /// Only JsonData can be the target here, whereas LitJson's ToObject&lt;T&gt; also maps the
        /// text onto the public fields and properties of any class.
        /// </summary>
        public static T ToObject<T>(string json) where T : JsonData
        {
            return (T)new JsonData(JsonNode.Parse(json));
        }

        public static string ToJson(object obj)
        {
            JsonData data = obj as JsonData;
            return data != null ? data.ToJson() : JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class JsonWriter
    {
        private readonly StringBuilder sb;
        private readonly System.IO.MemoryStream stream = new System.IO.MemoryStream();
        private readonly Utf8JsonWriter writer;

        public JsonWriter(StringBuilder sb)
        {
            this.sb = sb;
            writer = new Utf8JsonWriter(stream);
        }

        public void WriteObjectStart() { writer.WriteStartObject(); Flush(); }
        public void WriteObjectEnd() { writer.WriteEndObject(); Flush(); }
        public void WritePropertyName(string name) { writer.WritePropertyName(name); Flush(); }
        public void Write(string value) { writer.WriteStringValue(value); Flush(); }
        public void Write(int value) { writer.WriteNumberValue(value); Flush(); }

        // hands what was written so far on to the StringBuilder
        private void Flush()
        {
            writer.Flush();
            sb.Append(Encoding.UTF8.GetString(stream.ToArray()));
            stream.SetLength(0);
        }
    }
}
