// 替身：LitJson（没有包源提供）。只有本模块调用到的成员，工作交给 Newtonsoft.Json。
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        private readonly JToken token;

        public JsonData() : this(new JObject())
        {
        }

        internal JsonData(JToken token)
        {
            this.token = token;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(((JObject)token)[key] ?? throw new KeyNotFoundException(key)); }
            set { ((JObject)token)[key] = value?.token; }
        }

        public bool ContainsKey(string key)
        {
            return ((JObject)token).ContainsKey(key);
        }

        public void Add(string key, JsonData value)
        {
            ((JObject)token).Add(key, value?.token);
        }

        public string ToJson()
        {
            return token.ToString(Formatting.None);
        }

        public override string ToString()
        {
            // For a bool, number, object or array this stub returns JSON text, for example "true".
            // LitJson's ToString gives "True" for a bool and a type label for objects and arrays.
            return token.Type == JTokenType.String ? (string)token : ToJson();
        }

        public static implicit operator JsonData(string value)
        {
            return new JsonData(new JValue(value));
        }

        public static implicit operator JsonData(bool value)
        {
            return new JsonData(new JValue(value));
        }

        public static explicit operator float(JsonData data)
        {
            return (float)data.token;
        }

        public static explicit operator int(JsonData data)
        {
            return (int)data.token;
        }

        public static explicit operator string(JsonData data)
        {
            return (string)data.token;
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JToken.Parse(json));
        }
    }
}
