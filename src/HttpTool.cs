/*
 * Drives the game's HTTP backend. Each request method takes an HttpControl from
 * HttpPostListConfig, fills its JSON content with LitJson, attaches an OnCompleted callback and
 * starts HttpRank, which runs the send as a coroutine. Callbacks treat a code of 200000 as
 * success. Replies are copied into GameDataManager, UserAdData and static fields of other classes
 * and saved with JsonTool.Save, with SyncWebData and SyncWebHbData shared for ad counts and packet
 * balances. Wxbind sends the TempToken that Register stores, then chains Open, config loading and
 * Sion. Most request methods return early unless X1Config.ISOPENAD is set.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Requests run as coroutines started on this single instance, so completion callbacks fire on the
/// main thread during a later frame, never before the calling method returns.
/// </summary>
public class HttpTool : UnityDoDesSingle<HttpTool>
{
    /// <summary>
    /// 刷新微信用户的数据
    /// </summary>
    public Action<string, Texture> refreshWxData;

    /// <summary>
    /// 刷新显示首页展示的广告数量
    /// </summary>
    public Action<int> RefreshAdNumView;

    /// <summary>
    /// Stays at DateTime.MinValue until Open runs; UpdateIsSendOpen treats that value as meaning no
    /// open event has been sent yet and does nothing.
    /// </summary>
    public DateTime tempDate = DateTime.MinValue;

    /// <summary>
    /// Starts SendMsg for every control, then checks once per frame and stops as soon as any single
    /// control reports GetIsWancheng, running action once; with several controls it does not wait
    /// for the rest, and with no controls the loop keeps yielding every frame.
    /// </summary>
    public IEnumerator HttpRank(Action action = null, params HttpControl[] post)
    {
        for (int i = 0; i < post.Length; i++)
        {
            StartCoroutine(post[i].SendMsg());
        }
        while (true)
        {
            foreach (var item in post)
            {
                if (item.GetIsWancheng)
                {
                    action?.Invoke(); yield break;
                }
            }
            // Yielding 0 resumes the check on the next frame.
            yield return 0;
        }
    }

    /// <summary>
    /// Same polling as HttpRank, but each control runs GetIcon instead of SendMsg.
    /// </summary>
    public IEnumerator HttpTextureRank(Action action = null, params HttpControl[] post)
    {
        for (int i = 0; i < post.Length; i++)
        {
            StartCoroutine(post[i].GetIcon());
        }
        while (true)
        {
            foreach (var item in post)
            {
                if (item.GetIsWancheng)
                {
                    action?.Invoke(); yield break;
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 刷新更新apk
    /// </summary>
    public void RefreshApk()
    {
        // GetGameConfigData is also used by RefreshWebDownLoadTaskData and RefreshReStartApp; here
        // the reply only drives the forced-update check.
        HttpControl httpControl = HttpPostListConfig.GetGameConfigData;
        httpControl.content = new JsonData { ["loadall"] = true }.ToJson();
        httpControl.incident.OnCompleted = (string data) =>
        {
            JsonData rejson = JsonMapper.ToObject(data);
            // The explicit int cast on the LitJson value throws if code is not stored as an
            // integer, ending the callback before the update check.
            if ((int)rejson["code"] == 200000)
            {
                rejson = rejson["data"];
                // Any exception in this block, such as a missing needVersions or DownLoadUrl key,
                // is swallowed and the update page is simply not shown.
                try
                {
                    //检测是否需要强制更新
                    string DownLoadVersion = rejson["needVersions"].ToString();
                    Debug.Log("app版本号" + DownLoadVersion);
                    if (!string.IsNullOrEmpty(DownLoadVersion))
                    {
                        CoerceUpdate.DownLoadVersion = DownLoadVersion;
                        // needVersions lists the versions that must update, separated by
                        // underscores; for "1.0.1_1.0.2" on an app at 1.0.2, the second entry
                        // matches, the download URL is stored and UpdatePanel opens.
                        var updateVersions = DownLoadVersion.ToString().Split('_');
                        for (int i = 0; i < updateVersions.Length; i++)
                        {
                            Debug.Log("各版本号" + updateVersions[i]);
                            if (updateVersions[i].Equals(Application.version.ToString()))
                            {
                                CoerceUpdate.DownLoadApkUrl = rejson["DownLoadUrl"].ToString();
                                Debug.Log("打开强制更新页面");

                                UIManager.Get.OpenUI<UpdatePanel>(null);
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 上传新手引导
    /// </summary>
    /// <param name="index"></param>
    public void UpGuidin(int index)
    {
        Debug.Log(string.Format("上传新手引导的数据::{0}", index));
        JsonData gameData = new JsonData()
        {
            ["GuideIndex"] = index
        };
        // Forces object type so the value nests as a JSON object under set.
        gameData.SetJsonType(JsonType.Object);
        // For index 2 the body becomes {"set":{"GuideIndex":2}}; Sion later treats a GuideIndex of
        // 1 or more as a finished guide.
        UploadingGameData(gameData);
    }
    /// <summary>
    /// 上传游戏数据
    /// </summary>
    /// <param name="data">游戏数据</param>
    public void UploadingGameData(JsonData data)
    {
        // Uploads are dropped silently when ads are off, and skipped with a log while no Token
        // exists; Wxbind sets the Token when a bind succeeds.
        if (!X1Config.ISOPENAD) return;
        if (string.IsNullOrEmpty(GameDataManager.Get.GameDataModel.Token))
        {
            Debug.Log("Token为空不能设置游戏数据");
            return;
        }
        HttpControl httpControl = HttpPostListConfig.WXSetHBMoneyUp;

        // The caller's data is wrapped under a set key, so the server receives {"set": data}
        // rather than the raw object.
        JsonData json = new JsonData()
        {
            ["set"] = data
        };
        httpControl.content = json.ToJson();
        Debug.Log("上传数据::" + httpControl.content);
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// Sends item_id to the supplied endpoint. succeedaction receives the whole parsed reply
    /// whenever code can be read, even when it is not 200000, so the caller must check code itself;
    /// balances sync only on success.
    /// </summary>
    public void WXPay(int id, HttpControl payControl, Action<JsonData> succeedaction = null)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = payControl;
        JsonData json = new JsonData { ["item_id"] = id };
        httpControl.content = json.ToJson();
        httpControl.incident.OnCompleted = (string s) =>
        {
            JsonData data = JsonMapper.ToObject(s);
            string code = string.Empty;
            try
            {
                code = data["code"].ToString();
            }
            catch (Exception e)
            {
                // If the reply has no readable code the callback exits here, so succeedaction
                // never runs.
                Debug.LogError("提现返回数据解析错误--" + e);
                return;
            }
            if (code == "200000")//请求成功
            {
                SyncWebData(data["data"]);
            }

            succeedaction?.Invoke(data);
        };
        StartCoroutine(HttpRank(null, httpControl));
    }


    /// <summary>
    /// 刷新获取微信获取提现信息
    /// </summary>
    public void WXQuery(Action<List<query>> action = null)
    {
        if (!X1Config.ISOPENAD) return;
        List<query> queries = new List<query>();
        HttpControl httpControl = HttpPostListConfig.WXquery;
        // Only the first page of ten records is requested.
        httpControl.content = new JsonData { ["page"] = 1, ["size"] = 10 }.ToJson();
        httpControl.incident.OnCompleted = (string s) =>
        {
            JsonData jsonData = JsonMapper.ToObject(s);
            // On a non-success code or null data the callback returns without invoking action, so
            // the caller gets no empty-list notification.
            if (jsonData["code"].ToString() != "200000")
            {
                return;
            }
            if (jsonData["data"] == null)
            {
                return;
            }
            for (int i = 0; i < jsonData["data"].Count; i++)
            {
                // Each record is parsed with float.Parse and long.Parse; a malformed entry throws
                // out of the loop and action is not called.
                queries.Add(new query
                {
                    fee = float.Parse(jsonData["data"][i]["amount"].ToString()),
                    time_fmt = Tool.ConvertLongToDateTime(long.Parse(jsonData["data"][i]["time"].ToString())).ToString(),
                    des = jsonData["data"][i]["desc"].ToString()
                });
            }

            // On success action receives at most ten records, in the order the server sent them.
            action?.Invoke(queries);
        };
        StartCoroutine(HttpRank(null, httpControl));

    }

    /// <summary>
    /// 获取微信昵称和头像
    /// </summary>
    /// <param name="url"></param>
    /// <param name="action"></param>
    public void WXGetIcon(string url, Action<Texture> action = null)
    {
        // Builds a one-off control from the URL instead of a configured endpoint and runs without
        // the ISOPENAD check; the callback receives the downloaded texture.
        HttpControl httpControl = new HttpControl(url);
        StartCoroutine(httpControl.GetIcon(t =>
        {
            action?.Invoke(t);
        }));

    }

    /// <summary>
    /// 注册设备
    /// </summary>
    public void Register(Action action = null)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.Register;
        // Registration sends the same device JSON that Sion sends at login.
        httpControl.content = GetDeviceInfo().ToJson();
        Debug.Log(httpControl.content);
        httpControl.incident.OnCompleted = returnData =>
        {
            JsonData data = JsonMapper.ToObject(returnData);
            Debug.Log(returnData);
            // On failure the server msg is shown and action is skipped.
            if (data["code"].ToString() != "200000")
            {
                Tooltip.ShowTooltip(data["msg"].ToString());
                return;
            }
            JsonData jsonData = data["data"];
            // The server token goes to TempToken, not Token; Wxbind later sends TempToken and only
            // then receives the real Token.
            GameDataManager.Get.GameDataModel.TempToken = jsonData["token"].ToString();

            JsonTool.Save(GameDataManager.Get.GameDataModel);
            Debug.Log("注册成功");

            action?.Invoke();
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 微信绑定
    /// </summary>
    /// <param name="code"></param>
    /// <param name="action"></param>
    public void Wxbind(string code, Action action = null)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.Wxbind;
        // This call authenticates with the TempToken stored by Register, so it depends on an
        // earlier successful Register.
        httpControl.token = GameDataManager.Get.GameDataModel.TempToken;
        httpControl.content = new JsonData { ["code"] = code }.ToJson();
        httpControl.incident.OnCompleted = returndata =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                // Clears WXLoginPlane.IsLoginIng on failure, as Sion also does, before showing the
                // server message.
                WXLoginPlane.IsLoginIng = false;
                Tooltip.ShowTooltip(data["msg"].ToString());
                return;
            }

            GameDataManager.Get.GameDataModel.WxName = data["data"]["nickname"].ToString();
            GameDataManager.Get.GameDataModel.WxIconUrl = data["data"]["avatar"].ToString();
            // The permanent Token is set here; RefreshWebDownLoadTaskData and UploadingGameData
            // return early while it is empty.
            GameDataManager.Get.GameDataModel.Token = data["data"]["token"].ToString();
            JsonTool.Save(GameDataManager.Get.GameDataModel);
            // Order matters: profile and Token are saved first so RefreshWebDownLoadTaskData finds
            // the Token just set; Sion then logs in and runs action only when its own reply
            // arrives.
            Open();
            RefreshWebDownLoadTaskData();
            Sion(action);
            // The avatar download runs alongside the other requests; refreshWxData fires only
            // after the texture arrives, carrying the stored nickname and icon.
            WXGetIcon(GameDataManager.Get.GameDataModel.WxIconUrl, (Texture txture) =>
            {
                GameDataManager.Get.WxIcon = txture;
                refreshWxData?.Invoke(GameDataManager.Get.GameDataModel.WxName, GameDataManager.Get.WxIcon);
            });

        };
        StartCoroutine(HttpRank(null, httpControl));
    }
    /// <summary>
    /// 登入接口
    /// </summary>
    public void Sion(Action action = null)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.WXLoin;
        httpControl.content = GetDeviceInfo().ToJson();
        httpControl.incident.OnCompleted = data =>
        {
            // isone is set before the code check, so it becomes true even when login fails.
            GameDataManager.Get.isone = true;
            JsonData jsonData = JsonMapper.ToObject(data);
            Debug.Log("登入后返回的用户数据" + jsonData.ToJson());
            if (jsonData["code"].ToString() != "200000")
            {
                WXLoginPlane.IsLoginIng = false;
                Tooltip.ShowTooltip(jsonData["msg"].ToString());
                return;
            }
            // The X1Tool login hooks run only when TopOnOptimize_SW is on, and receive the stored
            // Token as the user id.
            if (ATSDKManager.Get.TopOnOptimize_SW)
            {
                X1Tool.LOGIN();
                X1Tool.SetUserId(GameDataManager.Get.GameDataModel.Token);
            }
            //获取是否已经完成了新手引导
            try
            {
                // A GuideIndex of 1 or more counts as finished and 0 as unfinished; a missing key
                // throws before the assignment, so the flag keeps its old value. Each field below
                // is read in its own try block, so one missing or malformed value does not stop
                // the others.
                GameDataManager.Get.GameDataModel.IsFinishGuide = int.Parse(jsonData["data"]["game_data"]["GuideIndex"].ToString()) >= 1 ? true : false;
                Debug.Log("是否已经完成了 新手引导--" + GameDataManager.Get.GameDataModel.IsFinishGuide);
            }
            catch (Exception e)
            {
                Debug.LogError("是否已经完成了 新手引导-错误--" + e);
            }
            //获取注册时间
            try
            {
                GameManager.createDateTime = Tool.ConvertLongToDateTime(long.Parse(jsonData["data"]["create_time"].ToString()));
                GameManager.createDay = int.Parse(jsonData["data"]["create_days"].ToString());
                // The log adds one to create_days, so a server value of 0 prints as day 1.
                Debug.Log(string.Format("注册时间{0}已经注册了{1}天", GameManager.createDateTime, GameManager.createDay + 1));
            }
            catch (Exception e)
            {
                Debug.Log("获取注册时间失败\n" + e.Message);
            }
            //获取签到信息
            try
            {
                // Sign data is copied into ContinuousSignIn statics: last_signed_time as a long
                // timestamp and signed_count as the day count.
                ContinuousSignIn.LateSignTimeLong = long.Parse(jsonData["data"]["game_common"]["sign"]["last_signed_time"].ToString());
                ContinuousSignIn.SignDay = int.Parse(jsonData["data"]["game_common"]["sign"]["signed_count"].ToString());
                Debug.Log(string.Format("签到{0}天-----上次签到时间{1}", ContinuousSignIn.SignDay, ContinuousSignIn.LateSignTimeLong));
            }
            catch (Exception e)
            {
                Debug.Log("获取签到信息失败\n" + e.Message);
            }
            try
            {
                // A missing aid leaves the previous value in place.
                UserAdData.aid = jsonData["data"]["aid"].ToString();
            }
            catch (Exception e)
            {
                Debug.Log("获取aid信息失败\n" + e.Message);
            }
            try
            {
                // Emptiness is checked before group is overwritten, so setChannel runs only when
                // no group was stored before this reply. TDAA and statistics initialization sit in
                // the same try and are skipped if group is missing.
                bool isEmptyGroup = string.IsNullOrEmpty(UserAdData.group);
                UserAdData.group = jsonData["data"]["group"].ToString();
                if (isEmptyGroup)
                    ATSDKManager.Get.setChannel();

                TDAAManager.Get.Init();
                StatisticsManager.Get.Init();
            }
            catch (Exception e)
            {
                Debug.Log("获取group信息失败\n" + e.Message);

            }
            try
            {
                // bool.Parse accepts only true or false text, ignoring case; anything else is
                // logged and leaves promotion unchanged.
                UserAdData.promotion = bool.Parse(jsonData["data"]["promotion"].ToString());
            }
            catch (Exception e)
            {
                Debug.Log("获取promotion信息失败\n" + e.Message);
            }
            try
            {
                UserAdData.wechat_binded = bool.Parse(jsonData["data"]["wechat_binded"].ToString());
            }
            catch (Exception e)
            {
                Debug.Log("获取wechat_binded信息失败\n" + e.Message);
            }
            try
            {
                // int.Parse rejects fractional text such as 12.5, so such a value is logged and
                // the previous first_ecpm kept.
                UserAdData.first_ecpm = int.Parse(jsonData["data"]["first_ecpm"].ToString());
            }
            catch (Exception e)
            {
                Debug.Log("获取first_ecpm信息失败\n" + e.Message);
            }
            // Unlike the fields above, game_data is applied outside any try block, so a reply
            // without it throws here and the save, action and sync that follow are skipped.
            InitConfigTool.Init(typeof(InitGameDataAttribute), jsonData["data"]["game_data"]);

            JsonTool.Save(GameDataManager.Get.GameDataModel);

            // action runs before SyncWebData, so it sees the login fields and game_data but not
            // yet the ad counts and balances from this reply.
            action?.Invoke();
            SyncWebData(jsonData["data"]);
        };
        StartCoroutine(HttpRank(null, httpControl));

    }

    //打开接口
    public void Open()
    {
        if (!X1Config.ISOPENAD) return;
        // tempDate records when the open event was last sent; UpdateIsSendOpen compares against
        // it.
        tempDate = DateTime.Now;
        HttpControl httpControl = HttpPostListConfig.Open;
        // Open sets no content and no completion handler; only sending the request matters.
        StartCoroutine(HttpRank(null, httpControl));
    }

    //更新是否发送了登录打开数据
    public void UpdateIsSendOpen()
    {
        if (tempDate == DateTime.MinValue)
        {
            return;
        }

        // Only DayOfYear is compared, so an Open on day 365 followed by a check on day 1 resends;
        // Open then resets tempDate to now.
        if (tempDate.DayOfYear != DateTime.Now.DayOfYear)
        {
            Open();
        }
    }

    /// <summary>
    /// 刷新从网上拿数据
    /// </summary>
    public void RefreshWebDownLoadTaskData()
    {
        if (!X1Config.ISOPENAD) return;
        if (string.IsNullOrEmpty(GameDataManager.Get.GameDataModel.Token))
        {
            Debug.Log("Token为空不能获取配置数据");
            return;
        }
        HttpControl httpControl = HttpPostListConfig.GetGameConfigData;
        httpControl.content = new JsonData { ["loadall"] = true }.ToJson();
        httpControl.incident.OnCompleted = (data) =>
        {
            JsonData rejson = JsonMapper.ToObject(data);
            if (rejson["code"].ToString() == "200000")
            {
                rejson = rejson["data"];
                try
                {
                    // A missing or malformed limit falls back to 500 for common packets and 15000
                    // for ad packets.
                    GameDataManager.Get.MaxCommonHbMoney = int.Parse(rejson["MaxCommonHbMoney"].ToString());
                }
                catch (Exception e)
                {
                    GameDataManager.Get.MaxCommonHbMoney = 500;
                    Debug.LogError("获取每天可获取的普通最大红包数失败---" + e);
                }
                try
                {
                    GameDataManager.Get.MaxAdHbMoney = int.Parse(rejson["MaxAdHbMoney"].ToString());
                }
                catch (Exception e)
                {
                    GameDataManager.Get.MaxAdHbMoney = 15000;
                    Debug.LogError("获取每天可获取的视频最大红包数失败---" + e);
                }
                // adFeed and adFeedNum are optional and keep their current AdManager values when
                // absent. An adFeed of 1 enables the feed and any other number disables it, and
                // the click-packet object is shown or hidden if it exists.
                if (rejson.ContainsKey("adFeed"))
                {
                    AdManager.Get.adFeed = int.Parse(rejson["adFeed"].ToString()) == 1 ? true : false;
                    if (ContinuousClickHB.ins != null)
                    {
                        ContinuousClickHB.ins.SetActive(AdManager.Get.adFeed);
                    }
                    Debug.Log(AdManager.Get.adFeed ? "开启了 右下角连点红包" : "关闭了  开启了");
                }
                if (rejson.ContainsKey("adFeedNum"))
                {
                    AdManager.Get.adFeedNum = int.Parse(rejson["adFeedNum"].ToString());
                }
                // The rest of the config is applied by InitConfigTool to members marked with
                // InitConfigAttribute, as Sion does for game_data with InitGameDataAttribute.
                InitConfigTool.Init(typeof(InitConfigAttribute), rejson);
            }
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 广告事件接口
    /// </summary>
    /// <param name="trace_id">广告事件</param>
    /// <param name="evt_type">事件类型</param>
    /// <param name="ad_type">奖励类型</param>
    /// <param name="ecpm">最终点击价格 可查看广告后台数据</param>
    /// <param name="slotid">广告位ID</param>
    public void AdEvent(string trace_id, string evt_type, int ad_type, string platform, string slotid, float ecpm)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.AdEvent;
        // ecpm is truncated, not rounded: 12.9 is sent as 12. The platform string goes through the
        // string overload, so non-numeric text throws before the request is sent.
        httpControl.content = new JsonData
        {
            ["trace_id"] = trace_id,
            ["evt_type"] = evt_type,
            ["ad_type"] = ad_type,
            ["platform"] = PlatformIdToName(platform),
            ["slotid"] = slotid,
            ["ecpm"] = (int)ecpm
        }.ToJson();
        Debug.Log("广告事件接口:" + httpControl.content);
        httpControl.incident.OnCompleted = (s) =>
        {
            // The reply is only logged; nothing is synced.
            Debug.Log("广告事件接口:" + JsonMapper.ToObject(s)["msg"]);
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// Maps known ad network ids to short names; any other id is sent as its decimal text, so 99
    /// becomes "99".
    /// </summary>
    private string PlatformIdToName(int id)
    {
        switch (id)
        {
            case 8:
                return "ylh";
            case 15:
                return "csj";
            case 28:
                return "kwad";
            case 29:
                return "sigmob";
            case 46:
                return "gromore";
            default:

                return id.ToString();
        }
    }

    private string PlatformIdToName(string id)
    {
        // int.Parse throws for null, empty or non-numeric ids.
        int platformId = int.Parse(id);
        return PlatformIdToName(platformId);
    }

    /// <summary>
    /// 广告奖励接口
    /// </summary>
    /// <param name="trace_id"></param>
    /// <param name="platform">渠道 可查看广告后台数据</param>
    /// <param name="pos_type">广告类型</param>
    /// <param name="ecpm">最终点击价格 可查看广告后台数据</param>
    /// <param name="slotid"></param>
    public void AdReward(bool isRewardHb, string trace_id, int platform, string pos_type, int ecpm, string slotid, Action<int, float> rewardCallBack)
    {
        // With ads loaded but the backend off, the reward is simulated as 10 and 100 without a
        // request; when both flags are off the request is still sent.
        if (X1Config.IsLoadAd && !X1Config.ISOPENAD)
        {
            rewardCallBack?.Invoke(10, 100f);
            return;
        }
        // isRewardHb picks the endpoint and also decides whether reward and fake_packet are read
        // from the reply.
        HttpControl httpControl = isRewardHb ? HttpPostListConfig.Adreward : HttpPostListConfig.AdrewardNoHb;
        httpControl.content = new JsonData
        {
            ["trace_id"] = trace_id,
            ["platform"] = PlatformIdToName(platform),
            ["pos_type"] = pos_type,
            ["ecpm"] = ecpm,
            ["slotid"] = slotid
        }.ToJson();
        Debug.Log("奖励" + httpControl.content);
        httpControl.incident.OnCompleted = (s) =>
        {
            Debug.Log("奖励返回" + s);
            JsonData data = JsonMapper.ToObject(s);
            if (data["code"].ToString() != "200000")
            {
                Debug.LogError("获取视频奖励错误");
                Tooltip.ShowTooltip(data["msg"].ToString());
                return;
            }

            // For a non-packet reward both amounts are 0 and the reward fields in the reply are
            // not read.
            int rewardHbNum = isRewardHb ? int.Parse(data["data"]["reward"].ToString()) : 0;//添加的红包数量
            int rewardFakeHbNum = isRewardHb ? int.Parse(data["data"]["fake_packet"].ToString()) : 0;//添加的假红包数量

            // The callback runs before SyncWebData updates balances and ad counts from the same
            // reply.
            rewardCallBack?.Invoke(rewardHbNum, rewardFakeHbNum);
            SyncWebData(data["data"]);
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 添加提现红包币
    /// </summary>
    /// <param name="hbnum"></param>
    public void AddPacket(int hbnum)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.AddPacket;
        // Sends the count as given; the balance returned in the reply, not this value, becomes the
        // stored balance through SyncWebData.
        httpControl.content = new JsonData { ["packet"] = hbnum }.ToJson();
        httpControl.incident.OnCompleted = (returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                Tooltip.ShowTooltip(data["msg"].ToString());
                Debug.LogError("添加红包币错误--" + data["msg"]);
                return;
            }

            SyncWebData(data["data"]);
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 添加提现假红包币
    /// </summary>
    /// <param name="hbnum"></param>
    public void AddFakePacket(int hbnum)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.AddFakePacket;
        // Same flow as AddPacket, on the fake-packet endpoint.
        httpControl.content = new JsonData { ["packet"] = hbnum }.ToJson();
        httpControl.incident.OnCompleted = (returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                Tooltip.ShowTooltip(data["msg"].ToString());
                Debug.LogError("添加红包币错误--" + data["msg"]);
                return;
            }
            SyncWebData(data["data"]);
        };
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 调用初始化新手奖励
    /// </summary>
    /// <param name="ecpm"></param>
    public void InitAward(double ecpm, Action<float, float> grantAction)
    {
        if (!X1Config.ISOPENAD) return;
        HttpControl httpControl = HttpPostListConfig.InitAward;
        // ecpm is truncated before sending, so 35.7 becomes 35.
        int ecpm2 = (int)ecpm;
        httpControl.content = new JsonData { ["ecpm"] = ecpm2 }.ToJson();
        Debug.Log("初始化新手奖励" + httpControl.content);
        httpControl.incident.OnCompleted = (returndata) =>
        {
            JsonData data = JsonMapper.ToObject(returndata);
            if (data["code"].ToString() != "200000")
            {
                Tooltip.ShowTooltip(data["msg"].ToString());
                Debug.LogError("初始化新手奖励错误--" + data["msg"]);
                return;
            }

            data = data["data"];
            // remain_packet and remain_fake_packet are the new balances; grantAction receives them
            // as floats after SyncWebHbData stores them.
            float rewardHbNum = float.Parse(data["remain_packet"].ToString());
            float rewardFakeHbNum = float.Parse(data["remain_fake_packet"].ToString());


            // Only the packet balances are synced here, not the ad view counts that SyncWebData
            // handles.
            SyncWebHbData(data);
            grantAction?.Invoke(rewardHbNum, rewardFakeHbNum);
        };

        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 设置Ecpm
    /// </summary>
    /// <param name="ecpm"></param>
    public void SetEcpm(double ecpm)
    {
        // Unlike most calls here, this runs without the ISOPENAD check and attaches no handler for
        // the reply.
        HttpControl httpControl = HttpPostListConfig.FirstEcpm;
        int ecpm2 = (int)ecpm;
        httpControl.content = new JsonData { ["ecpm"] = ecpm2 }.ToJson();
        Debug.Log("SetEcpm" + ecpm2);
        StartCoroutine(HttpRank(null, httpControl));
    }

    /// <summary>
    /// 同步红包币和假红包币数据
    /// </summary>
    void SyncWebHbData(JsonData jsonData)
    {
        // Each balance is parsed separately, so a missing fake balance does not block the real
        // one, and the model is saved either way.
        try
        {
            GameDataManager.Get.HbMoney = int.Parse(jsonData["remain_packet"].ToString());
        }
        catch (Exception e)
        {
            Debug.LogError("同步真红包数失败-" + e);
        }
        try
        {
            GameDataManager.Get.Gold = int.Parse(jsonData["remain_fake_packet"].ToString());
        }
        catch (Exception e)
        {
            Debug.LogError("同步假红包数失败-" + e);
        }
        JsonTool.Save(GameDataManager.Get.GameDataModel);
        Debug.Log(string.Format("同步数据-真红包币{0}-假红包币{1}",
            GameDataManager.Get.HbMoney,
            GameDataManager.Get.Gold));
    }

    /// <summary>
    /// Applies the ad view counts from a reply, then passes the balances to SyncWebHbData, which
    /// also saves the model; any missing field keeps its old value.
    /// </summary>
    public void SyncWebData(JsonData jsonData)
    {
        try
        {
            GameDataManager.Get.GameDataModel.AllLookAdSumNum = int.Parse(jsonData["reward_total_count"].ToString());
        }
        catch (Exception e)
        {
            Debug.LogError("同步总观看激励视频数失败-" + e);
        }
        try
        {
            GameDataManager.Get.GameDataModel.DayLookAdSumNum = int.Parse(jsonData["reward_today_count"].ToString());
        }
        catch (Exception e)
        {
            Debug.LogError("同步每日观看激励视频数失败-" + e);
        }

        SyncWebHbData(jsonData);

        Debug.Log(string.Format("同步数据-总观看视频次数{0}-",
            GameDataManager.Get.GameDataModel.AllLookAdSumNum) +
            string.Format("每日观看视频次数{0}-",
            GameDataManager.Get.GameDataModel.DayLookAdSumNum) +
            string.Format("真红包币{0}-",
            GameDataManager.Get.HbMoney) +

            string.Format("假红包币{0}",
            GameDataManager.Get.Gold));
    }

    /// <summary>
    /// Android-only: both Java references are released by the using declarations when the method
    /// returns. Register and Sion both send this object.
    /// </summary>
    public JsonData GetDeviceInfo()
    {
        JsonData json = new JsonData();
        //一下为安卓方法
        using AndroidJavaClass deviceCore = new AndroidJavaClass("com.teldalin.game.DeviceCore");
        using AndroidJavaObject ajo = deviceCore.CallStatic<AndroidJavaObject>("getDeviceInfo");

        //设备信息
        json["appcode"] = GameManager.WXID;   //如Package Name包名
        json["appver"] = Application.version; //app版本
        json["imei"] = Tool.GetAppImei_id(); //手机唯一编号,IMEI 15 为数字，安卓端可以通过代码获取
        json["imei2"] = Tool.GetAppImei1_id();
        json["oaid"] = Tool.GetAppOaid(); // 全球范围内匿名设备标识符	Open Anonymous Device Identification
        json["idfa"] = ""; //苹果 ios设备手机唯一编号，安卓可以传空字符串
        json["os"] = 1; //操作系统 1=安卓2=ios
        json["osv"] = ajo.Get<string>("osVersion"); //系统版本号 如Android 9
        json["td_device_id"] = Tool.GetAppDevice_id(); //talkind data 设备ID androidid
        json["brand"] = ajo.Get<string>("brand");//手机品牌
        json["ua"] = Tool.getProductUserAgent();
        json["model"] = Tool.getSystemModel();
        Debug.Log("设备信息" + json.ToJson());
        return json;
    }

    /// <summary>
    /// 获取是否要重启应用
    /// true 为启动执行
    /// </summary>
    /// <param name="isStart"></param>
    public void RefreshReStartApp(bool isStart = false)
    {
        // Unlike RefreshApk, this sets no content.
        HttpControl httpControl = HttpPostListConfig.GetGameConfigData;
        // needReStartApp in PlayerPrefs marks that a restart request has already been handled.
        httpControl.incident.OnCompleted = (data) =>
        {
            JsonData json = JsonMapper.ToObject(data);
            // As in RefreshApk, a non-integer code makes the cast throw; errors inside the try are
            // swallowed.
            if ((int)json["code"] == 200000)
            {
                json = json["data"];
                try
                {
                    //是否需要重启
                    if (int.Parse(json["needReStartApp"].ToString()) == 1)
                    {
                        // On a startup call with no flag set, the flag is set and the method
                        // returns without restarting. From then on calls do nothing until the
                        // server reports a value other than 1, which deletes the flag.
                        if (isStart && PlayerPrefs.GetInt("needReStartApp", 0) == 0)
                        {
                            PlayerPrefs.SetInt("needReStartApp", 1);
                            return;
                        }
                        // A non-startup call with no flag shows the notice, then after two seconds
                        // sets the flag and calls ReStartApp on the Android activity, so the
                        // restart fires once per flag reset.
                        if (PlayerPrefs.GetInt("needReStartApp", 0) == 0)
                        {
                            Tooltip.ShowTooltip("应用需要更新，将在2秒后开始更新");
                            StartCoroutine(Tool.DelayedAction(() =>
                            {
                                PlayerPrefs.SetInt("needReStartApp", 1);
                                Tool.GetActivity().Call("ReStartApp");
                            }, 2f));
                        }

                    }
                    else
                    {
                        // Deleting the key re-arms the restart for the next time the server asks
                        // for one.
                        PlayerPrefs.DeleteKey("needReStartApp");
                    }
                }
                catch (Exception)
                {

                }
            }
        };
        StartCoroutine(HttpRank(null, httpControl));

    }



    /// <summary>
    /// One withdrawal record built by WXQuery: fee from amount, time_fmt from the converted time,
    /// des from desc.
    /// </summary>
    public class query
    {
        public float fee;
        public string time_fmt;
        public string des;
    }
}
