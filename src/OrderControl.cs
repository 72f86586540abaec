using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using Lean.Pool;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class ItemModel
{
    public int Id;
    public string Name;
    public float AwardNum;
    public string IconPath;
}

[Serializable]
public class OrderConfigModel
{
    /// <summary>
    /// Per-player count of collected eggs by id. Both ids start at 0 because
    /// GetCurrOrderItemLittleNum indexes ids 1 and 2 directly.
    /// </summary>
    public Dictionary<int, int> HvaeItems = new Dictionary<int, int>()
    {
        {1, 0}, {2, 0}
    };    //拥有物品的种类和数量

    /// <summary>
    /// One-based: GetTooltipStr reads fakeWithdrawWayConfigs[OrderGrade - 1], so the grade must
    /// stay within 1..13.
    /// </summary>
    public int OrderGrade = 1; //当前领取订单的等级
}

public class RefreshOrderViewEvent
{
    
}

public class RefreshHomeTooltipEvent
{
    public bool isshow;
}

/// <summary>
/// Shows the current order's egg rows and the cash-out tooltip. The static members are also used
/// from other screens.
/// </summary>
public class OrderControl : MonoBehaviour
{
    public Transform orderParent;
    public Text tooltipText;
    public static OrderControl Get;
    
    
    private static OrderConfigModel orderConfigModel; //订单数据模型

    /// <summary>
    /// 订单数据模型 访问器
    /// </summary>
    public static OrderConfigModel OrderConfigModel
    {
        get
        {
            if (orderConfigModel == null)
            {
                orderConfigModel = new OrderConfigModel();
            }
            return orderConfigModel;
        }
        set => orderConfigModel = value;
    }

    /// <summary>
    /// SaveData uploads nothing until saved data has loaded, so defaults never overwrite the server
    /// copy.
    /// </summary>
    private static bool IsInitCoreModel = false; //是否初始化订单数据模型成功

    /// <summary>
    /// Set once the view has been built, so InitCoreModel asks for a redraw only when there is a
    /// view.
    /// </summary>
    private static bool isRefreshOrder = false; //是否刷新订单页面

    /// <summary>
    /// 初始化订单数据模型
    /// </summary>
    [InitGameData]
    public static void InitCoreModel(JsonData jsonData)
    {
        try
        {
            Debug.Log(jsonData["OrderDataConfig"].ToString());
            // Blank or whitespace-only saved data means a new player, who starts from defaults.
            if (string.IsNullOrEmpty(jsonData["OrderDataConfig"].ToString().Replace(" ","")))
            {
                OrderConfigModel = new OrderConfigModel();
                Debug.Log("111");
            }
            else
            {
                Debug.Log("222");
                OrderConfigModel = JsonConvert.DeserializeObject<OrderConfigModel>(jsonData["OrderDataConfig"].ToString());
            }
            
            IsInitCoreModel = true;
            if (isRefreshOrder)
            {
                TypeEventSystem.SendEvent<RefreshOrderViewEvent>();
            }
            
        }
        catch (Exception e)
        {
            Debug.LogError("获取订单信息失败-------" + e);
            // The flag stays false here, so these defaults are never uploaded.
            OrderConfigModel = new OrderConfigModel();
        }
        
    }

    public static void SaveData()
    {
        if (!IsInitCoreModel)
        {
            return;
        }
        // Stored as a JSON string under "OrderDataConfig", the same key InitCoreModel reads back.
        UnityDoDesSingle<HttpTool>.Get.UploadingGameData(new JsonData(){
            ["OrderDataConfig"] = JsonConvert.SerializeObject(OrderConfigModel)
        });
    }


    /// <summary>
    /// One row per egg id, so Sell can update one row without a rebuild.
    /// </summary>
    private Dictionary<int,OrderItem> idOrOrderItemDic = null; //存储id化OrderItem的map 方便卖出的时候调用刷新页面方法
    void Awake()
    {
        Get = this;
        TypeEventSystem.Register<RefreshOrderViewEvent>(RefreshOrderView);
    }

    void OnDestroy()
    {
        TypeEventSystem.UnRegisterEvent<RefreshOrderViewEvent>(RefreshOrderView);
    }
    
    void Start()
    {
        RefreshOrderView();
    }
    
    /// <summary>
    /// 刷新订单页面
    /// </summary>
    private void RefreshOrderView(RefreshOrderViewEvent viewEvent=null)
    {
        isRefreshOrder = true;
        if (idOrOrderItemDic!=null)
        {
            // Old rows go back to LeanPool before new ones are spawned, so refreshes reuse
            // objects.
            foreach (var item in idOrOrderItemDic.Values)
            {
                LeanPool.Despawn(item.gameObject);
            }
        }
        idOrOrderItemDic = new Dictionary<int, OrderItem>();
        foreach (var order in GetCurrOrder()) //刷新订单数据
        {
            // Ids with a zero target (white eggs in every built-in grade) get no row.
            if (order.Value <= 0)
            {
                continue;
            }
            var item = LeanPool.Spawn(Resources.Load<GameObject>("order"), orderParent).GetComponent<OrderItem>();
            int havenum = 0;
            OrderConfigModel.HvaeItems.TryGetValue(order.Key, out havenum);
            item.Init(order.Key, havenum);
            idOrOrderItemDic.Add(order.Key, item);
        }
        ResTooltip();
    }
    
    /// <summary>
    /// 刷新id为id的物品数量 
    /// </summary>
    private void RefreshOrder(int id,int num)
    {
        if (!idOrOrderItemDic.ContainsKey(id))
        {
            return;
        }
        idOrOrderItemDic[id].Refresh(num);
    }

    /// <summary>
    /// 卖出相应物品
    /// </summary>
    /// <param name="id">物品Id</param>
    public void Sell(int id)
    {
        int num = 0;
        // Unknown ids are added at 0 first so the increment cannot throw.
        if (!OrderConfigModel.HvaeItems.TryGetValue(id,out num))
        {
            OrderConfigModel.HvaeItems.Add(id,0);
        }
        OrderConfigModel.HvaeItems[id]++;
        Debug.Log(id+"数量"+ OrderConfigModel.HvaeItems[id]);
        // Uploads on every egg, before the row is updated.
        SaveData();
        RefreshOrder(id,OrderConfigModel.HvaeItems[id]);
        ResTooltip();
    }

    private void ResTooltip()
    {
        if (CheckOrderIsFinsh())
        {
            // At or above MaxOrderLevel, a finished order is not offered. Instead, the current
            // grade's targets are doubled in place (410 becomes 820, 0 stays 0). The redraw
            // re-enters this method and stops because the new target is unmet.
            if (OrderConfigModel.OrderGrade>=OrderDataConfig.MaxOrderLevel)//防止到达最大订单更新提示
            {
                Dictionary<int, int> temp;
                if (OrderDataConfig.OrderConfig.TryGetValue(OrderConfigModel.OrderGrade, out temp))
                {
                    OrderDataConfig.OrderConfig[OrderConfigModel.OrderGrade] = new Dictionary<int, int>()
                    {
                        {1, temp[1] * 2}, {2, temp[2] * 2}
                    };
                    RefreshOrderView();
                    TypeEventSystem.SendEvent(new RefreshHomeTooltipEvent()
                    {
                        isshow = false
                    });
                }
            }
            else
            {
                TypeEventSystem.SendEvent(new RefreshHomeTooltipEvent(){ isshow = true});

            }

        }
        else
        {
            TypeEventSystem.SendEvent(new RefreshHomeTooltipEvent(){ isshow = false});
        }
        tooltipText.text = GetTooltipStr(out var _);
        
    }

    /// <summary>
    /// 当前订单是否完成
    /// </summary>
    public static bool CheckOrderIsFinsh()
    {
        // An id missing from HvaeItems counts as unfinished, even with a target of 0.
        foreach (var pair in GetCurrOrder())
        {
            int num;
            if (OrderConfigModel.HvaeItems.TryGetValue(pair.Key,out num))
            {
                if (num < pair.Value)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 点击领取订单按钮
    /// </summary>
    public void AddOrderLevel()
    {
        OrderConfigModel.OrderGrade++;
        SaveData();
        RefreshOrderView();
    }


    /// <summary>
    /// 获取订单提示文字
    /// </summary>
    public static string GetTooltipStr(out int cha,bool isneedcolor = true)
    {
         // Missing gold plus missing white eggs, each floored at 0.
         cha = GetCurrOrderItemLittleNum(2) + GetCurrOrderItemLittleNum(1);
        string str;
        // Amounts are in hundredths, so 30 is shown as "0.3".
        string money = (OrderDataConfig.fakeWithdrawWayConfigs[OrderConfigModel.OrderGrade - 1].canWithdrawWayMoney*0.01).ToString();
        if (cha > 0)
        {
            // isneedcolor wraps the numbers in Unity rich-text colour tags. Pass false for plain
            // text.
            var tip = "再领取" + (isneedcolor?temp(cha):cha.ToString()) + "个金色鸭蛋可提现"+ (isneedcolor?temp(money):money) + "元";
            str = tip;
        }
        else
        {
            var tip = "已经完成订单可提现"+ (isneedcolor?temp(money):money) + "元";
            str = tip;
        }

        
        return str;
    }

    private static string temp(string k)
    {
        return "<color=yellow>"+k+"</color>";
    }

     static string temp(int k)
    {
        return temp(k.ToString());
    }

    /// <summary>
    /// 获取当前订单
    /// </summary>
    public static Dictionary<int, int> GetCurrOrder()
    {
        // A grade not in the table falls back to the key Count - 1, which is 12 for keys 1..13.
        Dictionary<int, int> temp;
        if (OrderDataConfig.OrderConfig.TryGetValue(OrderConfigModel.OrderGrade,out temp))
        {
            return temp;
        }
        else
        {
            return OrderDataConfig.OrderConfig[OrderDataConfig.OrderConfig.Keys.Count - 1];
        }

        
    }

    public static int GetCurrOrderNeedAllNum()
    {
        int num = 0;
        foreach (var i in GetCurrOrder().Values)
        {
            num += i;
        }

        return num;
    }
    /// <summary>
    /// 获取当前订单物品还差几个未满足
    /// </summary>
    public static int GetCurrOrderItemLittleNum(int id)
    {
        // Throws if either the order or HvaeItems lacks this id.
        var k = GetCurrOrder()[id] - OrderConfigModel.HvaeItems[id];
        return k > 0 ? k : 0;
    }
}
