using System;

/// <summary>
/// 服务器接口, 每次读取都得到一个新的请求
/// 服务器地址取环境变量 GAME_SERVER_URL, 默认 http://127.0.0.1:5080
/// </summary>
public static class HttpPostListConfig
{
    static string ServerUrl
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080" : url.TrimEnd('/');
        }
    }

    static HttpControl Post(string path)
    {
        return new HttpControl(ServerUrl + path);
    }

    public static HttpControl Register => Post("/user/register");//注册设备
    public static HttpControl Wxbind => Post("/user/wxbind");//微信绑定
    public static HttpControl WXLoin => Post("/user/login");//登录
    public static HttpControl Open => Post("/user/open");//打开
    public static HttpControl GetGameConfigData => Post("/config/get");//游戏配置
    public static HttpControl WXSetHBMoneyUp => Post("/user/set_game_data");//上传游戏数据
    public static HttpControl WXquery => Post("/withdraw/records");//提现记录
    public static HttpControl WXPay => Post("/withdraw/pay");//提现
    public static HttpControl WXFakePay => Post("/withdraw/fake_pay");//假红包提现
    public static HttpControl AdEvent => Post("/ad/event");//广告事件
    public static HttpControl Adreward => Post("/ad/reward");//广告奖励
    public static HttpControl AdrewardNoHb => Post("/ad/reward_no_hb");//广告奖励(无红包)
    public static HttpControl AddPacket => Post("/packet/add");//添加红包币
    public static HttpControl AddFakePacket => Post("/packet/add_fake");//添加假红包币
    public static HttpControl InitAward => Post("/packet/init_award");//新手奖励
    public static HttpControl FirstEcpm => Post("/ad/first_ecpm");//首次ecpm
}
