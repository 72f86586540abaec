// Stand-in for AnyThinkAds.Api.ATCallbackInfo (AnyThink/TopOn ad SDK): the ad info JSON of a
// callback, with the fields the game reads and toDictionary(). A string that is not a JSON object
// is logged and leaves the fields at their defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        public readonly string id;
        public readonly string adunit_id;
        public readonly int network_firm_id;
        public readonly string network_placement_id;
        public readonly double adsource_price;

        private readonly JObject json = new JObject();

        public ATCallbackInfo(string callbackJson)
        {
            try
            {
                using (var reader = new JsonTextReader(new StringReader(callbackJson ?? "")) { DateParseHandling = DateParseHandling.None })
                    json = JObject.Load(reader);
            }
            catch (Exception e)
            {
                Debug.LogError("ATCallbackInfo: not a JSON object: " + callbackJson + " (" + e.Message + ")");
                return;
            }
            id = (string)json["id"];
            adunit_id = (string)json["adunit_id"];
            network_firm_id = (int?)json["network_firm_id"] ?? 0;
            network_placement_id = (string)json["network_placement_id"];
            adsource_price = (double?)json["adsource_price"] ?? 0;
        }

        public Dictionary<string, object> toDictionary()
        {
            return (Dictionary<string, object>)Plain(json);
        }

        private static object Plain(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JArray a:
                    return a.Select(Plain).ToList();
                case JValue v:
                    return v.Value;
                default:
                    return null;
            }
        }
    }
}
