// Stand-in for AnyThinkAds.ThirdParty.LitJson (the small LitJson copy bundled in the AnyThink/TopOn
// SDK), over Newtonsoft's JToken: JsonMapper.ToObject, and JsonData's string indexer (a missing key
// throws KeyNotFoundException, as LitJson does), ContainsKey and ToString (a string gives its text,
// a number or bool its value, an object or array its compact JSON).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AnyThinkAds.ThirdParty.LitJson
{
    public class JsonData
    {
        private readonly JToken token;

        internal JsonData(JToken token)
        {
            this.token = token;
        }

        public JsonData this[string prop_name]
        {
            get
            {
                JToken value = (token as JObject)?[prop_name];
                if (value == null) throw new KeyNotFoundException("The given key '" + prop_name + "' was not present in the JsonData.");
                return new JsonData(value);
            }
        }

        public bool ContainsKey(string key)
        {
            return token is JObject o && o.ContainsKey(key);
        }

        public override string ToString()
        {
            if (token is JValue v)
                return v.Value == null ? "" : System.Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            return token.ToString(Formatting.None);
        }
    }

    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return new JsonData(JToken.ReadFrom(reader));
        }
    }
}
