using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;


/// <summary>
/// Static order and cash-out tables. The built-in values apply until Init and InitOrderData replace
/// them.
/// </summary>
public class OrderDataConfig
{
    public static bool IsDB()
    {
        return true;
    }

    /// <summary>
    /// Cash-out amount per grade in hundredths, indexed by grade - 1. InitOrderData derives targets
    /// only for grades 1 to Count - 1.
    /// </summary>
    public static List<WithdrawWayConfig> fakeWithdrawWayConfigs = new List<WithdrawWayConfig>()
    {
        new WithdrawWayConfig()
        {
            
            id = 1,
            canWithdrawWayMoney = 30
        },
        new WithdrawWayConfig()
        {
            
            id = 2,
            canWithdrawWayMoney = 30
        },
        new WithdrawWayConfig()
        {
            
            id = 3,
            canWithdrawWayMoney = 30
        },
        new WithdrawWayConfig()
        {
            
            id = 4,
            canWithdrawWayMoney = 30
        },
        new WithdrawWayConfig()
        {
            
            id = 5,
            canWithdrawWayMoney = 30
        },
        new WithdrawWayConfig()
        {
            
            id = 6,
            canWithdrawWayMoney = 40
        },
        new WithdrawWayConfig()
        {
            
            id = 7,
            canWithdrawWayMoney = 40
        },
        new WithdrawWayConfig()
        {
            
            id = 8,
            canWithdrawWayMoney = 50
        },
        new WithdrawWayConfig()
        {
            
            id = 9,
            canWithdrawWayMoney = 50
        },
        new WithdrawWayConfig()
        {
            
            id = 10,
            canWithdrawWayMoney = 100
        },
        new WithdrawWayConfig()
        {
            
            id = 11,
            canWithdrawWayMoney = 1000
        },
        new WithdrawWayConfig()
        {
            
            id = 12,
            canWithdrawWayMoney = 5000
        },
        new WithdrawWayConfig()
        {
            
            id = 13,
            canWithdrawWayMoney = 10000
        },
    };
    

    
    /// <summary>
    /// Egg definitions by id. OrderItem loads IconPath from Resources.
    /// </summary>
    public static Dictionary<int, ItemModel> itemConfig = new Dictionary<int, ItemModel>()
    {
        {1,new ItemModel(){Id = 1,Name = "白蛋",AwardNum = 1f,IconPath = "bai"}},
        {2,new ItemModel(){Id = 2,Name = "金蛋",AwardNum = 2f,IconPath = "jin"}}
    };
    /// <summary>
    /// 订单条件. 如果第一阶次领取1白金1 则id为1 value={1白2金1}
    /// </summary>
    public static Dictionary<int, Dictionary<int, int>> OrderConfig = new Dictionary<int, Dictionary<int, int>>()
    {
        {1,new Dictionary<int, int>(){{1,0},{2,2}}},
        {2,new Dictionary<int, int>(){{1,0},{2,14}}},
        {3,new Dictionary<int, int>(){{1,0},{2,45}}},
        {4,new Dictionary<int, int>(){{1,0},{2,96}}},
        {5,new Dictionary<int, int>(){{1,0},{2,165}}},
        {6,new Dictionary<int, int>(){{1,0},{2,250}}},
        {7,new Dictionary<int, int>(){{1,0},{2,410}}},
        {8,new Dictionary<int, int>(){{1,0},{2,880}}},
        {9,new Dictionary<int, int>(){{1,0},{2,2888}}},
        {10,new Dictionary<int, int>(){{1,0},{2,2888}}},
        {11,new Dictionary<int, int>(){{1,0},{2,2888}}},
        {12,new Dictionary<int, int>(){{1,0},{2,2888}}},
        {13,new Dictionary<int, int>(){{1,0},{2,2888}}},
       
    };

    /// <summary>
    /// 最大订单等级
    /// </summary>
    public static int  MaxOrderLevel = 7;
    /// <summary>
    /// 无广动的Hb提现位置
    /// </summary>
    public static int NoFakeHbWithdrawIndex = 50;
    /// <summary>
    /// 订单各等级系数 
    /// </summary>
    public static List<double> OrderCoefficient = new List<double>()
    {
            1,0.8,0.7,0.7,0.6,0.6,0.5,0.5,0.5,0.4,0.4,0.4,0.4
    };
    /// <summary>
    /// Reads remote config. Each field falls back to its built-in default when it fails to parse.
    /// </summary>
    [InitConfig]
    public static void Init(JsonData jsonData)
    {
        try
        {
            MaxOrderLevel = int.Parse(jsonData["MaxOrderLevel"].ToString());
        }
        catch (System.Exception e)
        {
            MaxOrderLevel = 7;
            Debug.LogError("获取不能提现的订单错误" + e);
        }
        try
        {
            OrderCoefficient = JsonConvert.DeserializeObject<List<double>>(jsonData["OrderCoefficient"].ToString());
            // Targets depend on these coefficients, so they are built here if game data arrived
            // first and InitOrderData returned early.
            isInitOrderConfig = true;
            if (!isInitOrderData)
            {
                InitOrderData(null);
            }

            Debug.Log("获取获取订单各等级需求系数成功" + jsonData["OrderCoefficient"].ToString());
        }
        catch (System.Exception e)
        {
            OrderCoefficient = new List<double>()
            {
                1,0.8,0.7,0.7,0.6,0.6,0.5,0.5,0.5,0.4,0.4,0.4,0.4
            };
            Debug.LogError("获取获取订单各等级需求系数错误" + e);
            
        }

    }

    /// <summary>
    /// Together with the next flag, this lets the targets be built once config is present,
    /// whichever data arrives first.
    /// </summary>
    private static bool isInitOrderData = false;
    private static bool isInitOrderConfig = false;
    [InitGameData]
    public static void InitOrderData(JsonData jsonData)
    {
        if (!isInitOrderConfig)
        {
            return;
        }
        int firstEcpm = UserAdData.first_ecpm;
        if (firstEcpm==0)
        {
            // A first_ecpm of 0 is treated as 10, which also keeps the divisor below non-zero.
            firstEcpm = 10;
        }

        OrderConfig = new Dictionary<int, Dictionary<int, int>>();
        // Grade 1 needs 3 gold eggs. Each later grade adds to the previous target, so the targets
        // are cumulative.
        int num = 3;
        OrderConfig.Add(1,new Dictionary<int, int>(){{1,0},{2,num}});
        for (int i = 1; i < fakeWithdrawWayConfigs.Count - 1; i++)
        {
            // Amount in hundredths * 0.01 * 10000, so 30 gives 3000.
            double upMoney = fakeWithdrawWayConfigs[i].canWithdrawWayMoney * 0.01f * 10000f;//需要满足条件的钱数
            var temp = i >= OrderCoefficient.Count
                ? OrderCoefficient[OrderCoefficient.Count - 1]
                : OrderCoefficient[i];
            // For example, with i = 1, 3000 and firstEcpm 10: ceil(3000 / 100) = 30, 30 / 0.8 * 3
            // = 112.5, truncated to 112, so grade 2 needs 115. An index past the coefficient list
            // uses the last coefficient.
            num +=  (int)( System.Math.Ceiling(upMoney/ (firstEcpm*10))/temp*3);
            Debug.Log("系数---"+ System.Math.Ceiling(upMoney/ (firstEcpm*10)) + "---Money ---" + fakeWithdrawWayConfigs[i].canWithdrawWayMoney + "     TargetNum ---- "+num+ "    --FirstEcpm" + UserAdData.first_ecpm);
            OrderConfig.Add(i+1,new Dictionary<int, int>(){{1,0},{2,num}});
        }
        // Redraws the order view with the new targets.
        TypeEventSystem.SendEvent<RefreshOrderViewEvent>();
        
        isInitOrderData = true;
    }
}
