using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友列表: 每个好友一行 friendListItem, 可以去的好友排在前面
/// </summary>
public class FriendListPanel : BaseUI
{
    public GameObject itemPrefab;//friendListItem 预制体
    public Transform content;//行的父级
    public Button back;

    public override string UIPrefabName => "FriendListPanel";
    public override string UIDescribe => "好友列表";

    private List<friendListItem> items = new List<friendListItem>();

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<FriendListPanel>();
        });
        TypeEventSystem.Register<RefreshListSiblingEvent>(e => RefreshSibling());
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        foreach (friendListItem item in items)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        items.Clear();
        foreach (FriendModel friendModel in UnityDoDesSingle<FriendDataConfigModel>.Get.GetFriendModels())
        {
            friendListItem item = Instantiate(itemPrefab, content).GetComponent<friendListItem>();
            item.BindData(friendModel);
            items.Add(item);
        }
        RefreshSibling();
    }

    /// <summary>
    /// 冷却中的好友移到最后
    /// </summary>
    private void RefreshSibling()
    {
        foreach (friendListItem item in items)
        {
            if (item != null && !item.GetBindFriendModel().IsNoCoolingFinish())
            {
                item.transform.SetAsLastSibling();
            }
        }
    }
}
