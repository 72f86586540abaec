// Stand-in for the game's server and the outside web services it calls (time sources, ID check, APK host): the game server's endpoints (HttpPostListConfig) and its users, kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// The game server's endpoints. Every reply is {"code": 200000 or an error code, "msg": "...",
/// "data": ...}. Users are found by the request's `token` header. Money is counted as the game counts
/// it: remain_packet / remain_fake_packet in units of 0.0001 yuan, withdraw tiers in hundredths of a
/// yuan.
/// </summary>
public class GameApi
{
    const int Ok = 200000;
    const int BadRequest = 200001;
    const int BadToken = 200002;
    const int BalanceShort = 200018;
    const int AdViewsShort = 200019;
    const int TierPaid = 200031;

    /// <summary>Rewarded-video views a cash withdrawal needs (GameManager.OneWithdrawNeedAdNum).</summary>
    const int WithdrawNeedAdViews = 2;

    /// <summary>WXPay tiers: item_id -> hundredths of a yuan (WithdrawPanel.withdrawWayConfigs).</summary>
    static readonly Dictionary<int, int> PayTiers = new Dictionary<int, int>
    {
        { 1, 30 }, { 2, 50 }, { 3, 100 }, { 4, 500 }, { 5, 1000 }, { 6, 2000 }
    };

    /// <summary>WXFakePay tiers: item_id -> hundredths of a yuan (OrderDataConfig.fakeWithdrawWayConfigs).</summary>
    static readonly Dictionary<int, int> FakePayTiers = new Dictionary<int, int>
    {
        { 1, 30 }, { 2, 30 }, { 3, 30 }, { 4, 30 }, { 5, 30 }, { 6, 40 }, { 7, 40 },
        { 8, 50 }, { 9, 50 }, { 10, 100 }, { 11, 1000 }, { 12, 5000 }, { 13, 10000 }
    };

    class Payout
    {
        public long Time;
        public double Amount;
        public string Desc;
    }

    class User
    {
        public string Token;
        public string Aid;
        public DateTimeOffset Created;
        /// <summary>What WXSetHBMoneyUp saved. A new user starts unverified for the real-name check and with a
        /// blank egg order (OrderControl.InitCoreModel reads blank as a new player).</summary>
        public JsonObject GameData = new JsonObject { ["CertStatus"] = "2", ["OrderDataConfig"] = "" };
        public int RemainPacket, RemainFakePacket, RewardTotalCount, RewardTodayCount, FirstEcpm;
        public DateTime Today;
        public bool InitAwardGiven;
        public int Opens, AdEvents;
        public HashSet<string> PaidTiers = new HashSet<string>();
        public List<Payout> Payouts = new List<Payout>();
    }

    readonly JsonObject config;
    readonly object gate = new object();
    /// <summary>Temporary tokens from Register -> the user bound to that device (null until Wxbind).</summary>
    readonly Dictionary<string, User> devices = new Dictionary<string, User>();
    readonly Dictionary<string, User> users = new Dictionary<string, User>();
    int nextAid = 10001;

    public GameApi(JsonObject config)
    {
        this.config = config;
    }

    /// <summary>The reply to a game server path, or null when the path is not one.</summary>
    public JsonObject Answer(string path, string token, string body, string baseUrl)
    {
        JsonObject request;
        try
        {
            request = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body) as JsonObject;
        }
        catch (JsonException)
        {
            request = null;
        }
        lock (gate)
        {
            switch (path)
            {
                case "/user/register": return Register();
                case "/user/wxbind": return Wxbind(token, request, baseUrl);
                case "/config/get": return Reply(config.DeepClone());
            }
            if (!IsGamePath(path)) return null;
            if (request == null) return Error(BadRequest, "请求内容不是JSON对象");
            if (token == null || !users.TryGetValue(token, out User user)) return Error(BadToken, "登录已失效，请重新登录");
            RollDay(user);
            switch (path)
            {
                case "/user/login": return Login(user);
                case "/user/open": user.Opens++; return Reply(new JsonObject());
                case "/user/set_game_data": return SetGameData(user, request);
                case "/withdraw/records": return Records(user, request);
                case "/withdraw/pay": return Pay(user, request, "pay", PayTiers, "微信提现");
                case "/withdraw/fake_pay": return Pay(user, request, "fake_pay", FakePayTiers, "订单提现");
                case "/ad/event": user.AdEvents++; return Reply(new JsonObject());
                case "/ad/reward": return AdReward(user, request, true);
                case "/ad/reward_no_hb": return AdReward(user, request, false);
                case "/packet/add": return AddPacket(user, request, false);
                case "/packet/add_fake": return AddPacket(user, request, true);
                case "/packet/init_award": return InitAward(user, request);
                default: return FirstEcpm(user, request);
            }
        }
    }

    static bool IsGamePath(string path)
    {
        switch (path)
        {
            case "/user/login": case "/user/open": case "/user/set_game_data": case "/withdraw/records":
            case "/withdraw/pay": case "/withdraw/fake_pay": case "/ad/event": case "/ad/reward":
            case "/ad/reward_no_hb": case "/packet/add": case "/packet/add_fake": case "/packet/init_award":
            case "/ad/first_ecpm":
                return true;
            default:
                return false;
        }
    }

    JsonObject Register()
    {
        string temp = "tmp_" + Guid.NewGuid().ToString("N");
        devices[temp] = null;
        return Reply(new JsonObject { ["token"] = temp });
    }

    /// <summary>Binds the registered device (temporary token) to a user: the same device gets the same user back.</summary>
    JsonObject Wxbind(string tempToken, JsonObject request, string baseUrl)
    {
        if (tempToken == null || !devices.TryGetValue(tempToken, out User user)) return Error(BadToken, "设备未注册");
        string code = request == null ? null : Text(request["code"]);
        if (string.IsNullOrEmpty(code)) return Error(BadRequest, "缺少微信授权code");
        if (user == null)
        {
            user = new User { Token = "u_" + Guid.NewGuid().ToString("N"), Aid = (nextAid++).ToString(CultureInfo.InvariantCulture), Created = Program.Now };
            user.Today = user.Created.Date;
            devices[tempToken] = user;
            users[user.Token] = user;
        }
        return Reply(new JsonObject
        {
            ["nickname"] = "微信用户" + user.Aid,
            ["avatar"] = baseUrl + "/avatar.png",
            ["token"] = user.Token
        });
    }

    JsonObject Login(User user)
    {
        JsonObject data = Balances(user);
        data["game_data"] = user.GameData.DeepClone();
        data["create_time"] = user.Created.ToUnixTimeSeconds();
        data["create_days"] = (Program.Now.Date - user.Created.Date).Days;
        data["game_common"] = new JsonObject
        {
            ["sign"] = new JsonObject
            {
                ["last_signed_time"] = Number(user.GameData["SignLastTime"]) ?? 0,
                ["signed_count"] = Number(user.GameData["SignNum"]) ?? 0
            }
        };
        data["aid"] = user.Aid;
        data["group"] = "default";
        data["promotion"] = false;
        data["wechat_binded"] = true;
        data["first_ecpm"] = user.FirstEcpm;
        return Reply(data);
    }

    /// <summary>{"set": {...}}: each key replaces the saved one.</summary>
    JsonObject SetGameData(User user, JsonObject request)
    {
        if (!(request["set"] is JsonObject set)) return Error(BadRequest, "缺少set");
        foreach (KeyValuePair<string, JsonNode> item in set.ToList())
            user.GameData[item.Key] = item.Value?.DeepClone();
        return Reply(new JsonObject());
    }

    /// <summary>Rewarded video: both counts +1; with a red packet, reward = fake_packet = ecpm × 10 (one view's revenue, ecpm/1000 yuan, in 0.0001-yuan units).</summary>
    JsonObject AdReward(User user, JsonObject request, bool withPacket)
    {
        long? ecpm = Number(request["ecpm"]);
        if (ecpm == null || ecpm < 0) return Error(BadRequest, "ecpm无效");
        user.RewardTotalCount++;
        user.RewardTodayCount++;
        JsonObject data;
        if (withPacket)
        {
            int reward = (int)ecpm * 10;
            user.RemainPacket += reward;
            user.RemainFakePacket += reward;
            data = Balances(user);
            data["reward"] = reward;
            data["fake_packet"] = reward;
        }
        else
            data = Balances(user);
        return Reply(data);
    }

    /// <summary>The packet in the request is added to the real (AddPacket) or fake (AddFakePacket) balance.</summary>
    JsonObject AddPacket(User user, JsonObject request, bool fake)
    {
        long? packet = Number(request["packet"]);
        if (packet == null || packet < 0) return Error(BadRequest, "packet无效");
        if (fake) user.RemainFakePacket += (int)packet;
        else user.RemainPacket += (int)packet;
        return Reply(Balances(user));
    }

    /// <summary>New-user award, once per user: ecpm × 10 added to each balance.</summary>
    JsonObject InitAward(User user, JsonObject request)
    {
        long? ecpm = Number(request["ecpm"]);
        if (ecpm == null || ecpm < 0) return Error(BadRequest, "ecpm无效");
        if (!user.InitAwardGiven)
        {
            user.InitAwardGiven = true;
            user.RemainPacket += (int)ecpm * 10;
            user.RemainFakePacket += (int)ecpm * 10;
        }
        return Reply(Balances(user));
    }

    /// <summary>Keeps the first non-zero ecpm, as UserAdData.SetFirst_ecpm does.</summary>
    JsonObject FirstEcpm(User user, JsonObject request)
    {
        long? ecpm = Number(request["ecpm"]);
        if (ecpm == null || ecpm < 0) return Error(BadRequest, "ecpm无效");
        if (user.FirstEcpm == 0) user.FirstEcpm = (int)ecpm;
        return Reply(new JsonObject { ["first_ecpm"] = user.FirstEcpm });
    }

    /// <summary>
    /// Pays a tier out of remain_packet (WXPay) or remain_fake_packet (WXFakePay). A tier of N hundredths
    /// of a yuan costs N × 100 balance units. Refusals, in this order: each tier pays once (200031), the
    /// balance must cover it (200018), and a WXPay needs WithdrawNeedAdViews rewarded views in all (200019).
    /// </summary>
    JsonObject Pay(User user, JsonObject request, string kind, Dictionary<int, int> tiers, string desc)
    {
        long? itemId = Number(request["item_id"]);
        if (itemId == null || !tiers.TryGetValue((int)itemId, out int hundredths)) return Error(BadRequest, "没有这个提现档位");
        bool fake = kind == "fake_pay";
        int cost = hundredths * 100;
        int balance = fake ? user.RemainFakePacket : user.RemainPacket;
        if (user.PaidTiers.Contains(kind + itemId)) return Error(TierPaid, "该档位已经提现过了");
        if (balance < cost) return Error(BalanceShort, string.Format("余额不足，还差{0}红包币，看视频可获得更多红包币", cost - balance));
        if (!fake && user.RewardTotalCount < WithdrawNeedAdViews)
            return Error(AdViewsShort, string.Format("再观看{0}次视频即可提现", WithdrawNeedAdViews - user.RewardTotalCount));

        if (fake) user.RemainFakePacket -= cost;
        else user.RemainPacket -= cost;
        user.PaidTiers.Add(kind + itemId);
        double amount = hundredths / 100.0;
        user.Payouts.Add(new Payout { Time = Program.Now.ToUnixTimeSeconds(), Amount = amount, Desc = desc + amount.ToString(CultureInfo.InvariantCulture) + "元" });
        return Reply(Balances(user));
    }

    /// <summary>Payouts, newest first, `size` to a page (page counts from 1).</summary>
    JsonObject Records(User user, JsonObject request)
    {
        int page = (int)Math.Max(1, Number(request["page"]) ?? 1);
        int size = (int)Math.Max(1, Number(request["size"]) ?? 10);
        var list = new JsonArray();
        foreach (Payout payout in Enumerable.Reverse(user.Payouts).Skip((page - 1) * size).Take(size))
            list.Add(new JsonObject { ["amount"] = payout.Amount, ["time"] = payout.Time, ["desc"] = payout.Desc });
        return Reply(list);
    }

    static void RollDay(User user)
    {
        DateTime today = Program.Now.Date;
        if (user.Today != today)
        {
            user.Today = today;
            user.RewardTodayCount = 0;
        }
    }

    static JsonObject Balances(User user)
    {
        return new JsonObject
        {
            ["remain_packet"] = user.RemainPacket,
            ["remain_fake_packet"] = user.RemainFakePacket,
            ["reward_total_count"] = user.RewardTotalCount,
            ["reward_today_count"] = user.RewardTodayCount
        };
    }

    static JsonObject Reply(JsonNode data)
    {
        return new JsonObject { ["code"] = Ok, ["msg"] = "ok", ["data"] = data };
    }

    static JsonObject Error(int code, string msg)
    {
        return new JsonObject { ["code"] = code, ["msg"] = msg, ["data"] = new JsonObject() };
    }

    /// <summary>A JSON number or numeric string, truncated to a whole number; null otherwise.</summary>
    static long? Number(JsonNode node)
    {
        if (!(node is JsonValue value)) return null;
        if (value.TryGetValue(out long whole)) return whole;
        if (value.TryGetValue(out int small)) return small;
        if (value.TryGetValue(out double real)) return (long)real;
        if (value.TryGetValue(out string text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            return (long)real;
        return null;
    }

    static string Text(JsonNode node)
    {
        if (node is JsonValue value && value.TryGetValue(out string text)) return text;
        return node?.ToJsonString();
    }
}
