// Stand-in for AnyThinkAds.ThirdParty.MiniJSON (the MiniJSON copy bundled in the AnyThink/TopOn
// SDK): Json.Serialize writes dictionaries, lists and plain values as compact JSON.
using Newtonsoft.Json;

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None);
        }
    }
}
