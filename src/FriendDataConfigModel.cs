/*
 * Keeps the player's friend list and the rules for visiting friends and taking items from their
 * grids. InitConfig loads the list from the "FriendsData" game-data entry into a static
 * FriendsModel. GetFriendModels fills in any missing name, icon or grid before the list is shown,
 * and the other public methods change the list. Each change ends in Save, which uploads the whole
 * list under the same key. Times are kept as DateTime text and parsed back when checked.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FriendDataConfigModel : UnityDoDesSingle<FriendDataConfigModel>
{
    const float RefreshInterval = 8;
    const float TemporaryFriendsVanishTime = 24;
    /// <summary>
    /// Underscore-separated pool of display names; NameList splits it on each read, and
    /// GetFriendModels picks one at random for a friend with no name.
    /// </summary>
    const string namesConfig = "一夜奈良山_若即若离_陪你演戏_风里有诗句_花开一夜_小萝卜_放羊的星星_假正经_君临天下_回忆丶不想忘_巛巛巛灭世丶征服_残花冷月_熬到风起时_七月茶花为谁挽纱_我是限量版全球仅一款_如此可爱_爱你根深蒂固_思钱想厚_熟悉的侧脸_不装逼我们还是好朋友_电玩女神_纵享丝滑_放下所有痛_１切、都變勒_落花伊人_手稳词又狠_幻墨如烟_☆樱花仙子☆_脚踏实地_七分倦瘾_ぐ身虽存〃心已死_十年后谁还记得谁_太阳太远太烫_毕竟我不懂你i_一曲思君赋_北巷栀酒_悲催小せRen╮_执着的形状i_稳妥一个酷妹儿彤_暧昧高手_污之入骨_四裤全输_踏骨征王_曾经拥有._穷追一个梦_说太多不如沉默ヽ_追我者格杀勿论_喜提和谐号_命运野心家_浅蓝淡雅_倾心所爱_余生长醉_赶紧十八_我要娶她_我是比逗不是逗比！_烧了情书毁了爱_你连垃圾桶都比不过_不服输的倔强_浪子无家_余生爱自己_保护你到末日_久衬人心_枪硬情浓_隐身守候_旧梦已逝ぢ_忍住眼泪_吹散了故事_墓北_续梦_献世礼_梦里山川_黑米哥哥_狸猫半梦_犯的小青年_旧街凉风_年轻要闯_明月下西楼_VIP女神经_溢目灼眼_沧海桑田_拯救胡萝卜计划_Ean景天_割舍@_拔剑暗中杀_花絮粉红回忆_一生无所求_有长相没对象_孤央_吃污藕丑_盲得盲失_靈魂狗友_厌遇_佳音_顽活_常愿花色新_夏风不燥_软绵绵的软妹子_对象的祖宗_栀眠_时澄";
    static FriendsModel friendsModel;


    static FriendsModel FriendsModel {
        set => friendsModel = value;
        get => friendsModel;
    }

    /// <summary>
    /// Any exception, such as a missing key or text JsonMapper cannot map, falls back to the
    /// default two-friend list, so later calls have a model to work on.
    /// </summary>
    [InitGameData]
    public static void InitConfig(JsonData jsonData)
    {
        try
        {
            string friendsData = jsonData["FriendsData"].ToString().Trim();

            if (string.IsNullOrEmpty(friendsData))
            {
                friendsModel = new FriendsModel();
            }
            else
            {
                friendsModel = JsonMapper.ToObject<FriendsModel>(friendsData);
            }
            Debug.Log("好友数据转换成功" + friendsData);
        }
        catch (System.Exception e)
        {
            friendsModel = new FriendsModel();
            Debug.LogError("好友数据转换错误" + e);
        }

    }

    string[] NameList => namesConfig.Split(new char[] { '_' });

    public static Sprite[] Icons => Resources.LoadAll<Sprite>("Icon");
    /// <summary>
    /// Gives each friend a random name, a random icon index and a grid dealt from _randItemEunmSeep
    /// when those are still unset (empty name, -1, null). It saves after each friend and returns
    /// the live list, not a copy.
    /// </summary>
    public List<FriendModel> GetFriendModels()
    {
        foreach (FriendModel friendModel in FriendsModel.FriendModels)
        {
            if (string.IsNullOrEmpty(friendModel.name))
            {
                friendModel.name = NameList[Random.Range(0, NameList.Length)];
            }
            if (friendModel.iconIndex == -1)
            {
                friendModel.iconIndex = Random.Range(0, Icons.Length);
            }

            if (friendModel.FriendGatherDataModel.gridItemEnums == null)
            {
                friendModel.FriendGatherDataModel.gridItemEnums = GatherCore.RandGridItemEnum(_randItemEunmSeep);
            }
            Save();
        }

        return FriendsModel.FriendModels;
    }

    /// <summary>
    /// Finds the next friend whose cooldown is over, starting just after the given one and wrapping
    /// around; returns null when none qualifies. Example with three friends and the current one at
    /// index 1: the loop checks 2, then 0, and stops on reaching 1.
    /// </summary>
    public FriendModel ToNextFriend(FriendModel friendModel)
    {
        int currIndex, end;
        currIndex = end = FriendsModel.FriendModels.IndexOf(friendModel);
        // A friend no longer in the list (a temporary friend removed) walks the whole list.
        if (end == -1)
        {
            currIndex = FriendsModel.FriendModels.Count - 1;
            end = 0;
        }
        currIndex++;
        while (currIndex != end)
        {
            if (currIndex >= FriendsModel.FriendModels.Count)
            {
                currIndex = 0;
            }

            if (FriendsModel.FriendModels[currIndex].IsNoCoolingFinish())
            {
                return FriendsModel.FriendModels[currIndex];
            }
            currIndex++;
            if (currIndex >= FriendsModel.FriendModels.Count)
            {
                currIndex = 0;
            }
        }

        return null;

    }

    /// <summary>
    /// Adds num temporary friends whose vanishTime is 24 hours from now; friendListItem removes
    /// each one once that time passes.
    /// </summary>
    public void AddFriend(int num)
    {
        for (int i = 0; i < num; i++)
        {
            FriendsModel.FriendModels.Add(new FriendModel { vanishTime = System.DateTime.Now.AddHours(TemporaryFriendsVanishTime).ToString() });
        }
        Save();
    }

    public void RemoveFriend(FriendModel friendModel)
    {
        FriendsModel.FriendModels.Remove(friendModel);
        Save();
    }

    /// <summary>
    /// Clearing coolingFinishTime makes IsNoCoolingFinish true again, and a new grid is dealt so
    /// the friend has items to take.
    /// </summary>
    public void CoolingFinish(FriendModel friendModel)
    {
        friendModel.coolingFinishTime = "";
        friendModel.FriendGatherDataModel.gridItemEnums = GatherCore.RandGridItemEnum(_randItemEunmSeep);
        Save();
    }

    /// <summary>
    /// Deal counts for friend grids: 8 Rolden, 4 Green and no Redpacket, which fills the 12 cells
    /// of RandGridItemEnum exactly.
    /// </summary>
    RandItemEunmModel _randItemEunmSeep = new RandItemEunmModel() { GreenNum = 4, RedpacketNum = 0, RoldenNum = 8 };

    /// <summary>
    /// Returns -1 while the friend is cooling down. Otherwise it tries up to 30 random cells for
    /// one that is not Null, empties it and counts the steal. It returns that index, or -1 if all
    /// 30 picks hit empty cells.
    /// </summary>
    public int stealItem(FriendModel BindFriendModel)
    {
        if (!BindFriendModel.IsNoCoolingFinish())
        {
            return -1;
        }

        var index = -1;
        var tick = 0;
        while (tick < 30)
        {
            tick++;
            index = Random.Range(0, BindFriendModel.FriendGatherDataModel.gridItemEnums.Length);
            if (BindFriendModel.FriendGatherDataModel.gridItemEnums[index] != GridItemEnum.Null)
            {
                BindFriendModel.FriendGatherDataModel.gridItemEnums[index] = GridItemEnum.Null;
                BindFriendModel.stealNum++;

                //偷3次产生CD
                if ((BindFriendModel.stealNum % 3) == 0)
                {
                    // stealNum is not reset here, so every third steal in total (3, 6, 9) starts a
                    // cooldown of 8 hours and 1 second.
                    BindFriendModel.coolingFinishTime = System.DateTime.Now.AddHours(8).AddSeconds(1).ToString();
                }
                break;
            }
            else
            {
                index = -1;
            }
        }
        Save();
        return index;
    }


    /// <summary>
    /// Serializes the whole FriendsModel under "FriendsData", the key InitConfig reads, and hands
    /// it to HttpTool for upload.
    /// </summary>
    private void Save()
    {
        var jsonDatan = new JsonData();
        jsonDatan["FriendsData"] = JsonMapper.ToJson(FriendsModel);

        UnityDoDesSingle<HttpTool>.Get.UploadingGameData(jsonDatan);
    }

}

/// <summary>
/// A new instance starts with two friends that have no vanishTime, so they are permanent;
/// GetFriendModels fills in their details.
/// </summary>
public class FriendsModel
{
    public List<FriendModel> FriendModels;

    public FriendsModel()
    {
        List<FriendModel> friendModels = new List<FriendModel>();
        friendModels.Add(new FriendModel());
        friendModels.Add(new FriendModel());
        FriendModels = friendModels;
    }

}

/// <summary>
/// iconIndex -1, an empty name and a null grid mark values not yet assigned. An empty
/// coolingFinishTime means no cooldown, and an empty vanishTime means a permanent friend.
/// </summary>
[System.Serializable]
public class FriendModel
{
    public int iconIndex = -1;
    public string name = "";
    public GatherDataModel FriendGatherDataModel = new GatherDataModel();
    public string coolingFinishTime;

    public string vanishTime;
    public int stealNum;

    /// <summary>
    /// Needs iconIndex to be assigned first, as GetFriendModels does; -1 is not a valid position in
    /// Icons.
    /// </summary>
    public Sprite GetIcon()
    {
        return FriendDataConfigModel.Icons[iconIndex];
    }

    /// <summary>
    /// True when there is no cooldown or its end time has passed, which means the friend can be
    /// visited and stolen from.
    /// </summary>
    public bool IsNoCoolingFinish()
    {
        if (string.IsNullOrEmpty(coolingFinishTime))
        {
            return true;
        }
        System.TimeSpan t = System.DateTime.Parse(coolingFinishTime).Subtract(System.DateTime.Now);
        return t.TotalSeconds < 0;
    }

}
