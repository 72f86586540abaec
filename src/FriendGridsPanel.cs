using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友的格子: 偷取随机一格的能量, 或去下一个好友
/// </summary>
public class FriendGridsPanel : BaseUI
{
    public FriendGridItem[] gridItems;//12个格子
    public Text name_text;
    public Button steal_button;//偷取
    public Button next_button;//下一个好友
    public Button back;

    public override string UIPrefabName => "FriendGridsPanel";
    public override string UIDescribe => "好友的格子";

    private FriendModel friendModel;

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<FriendGridsPanel>();
        });
        steal_button.onClick.AddListener(() =>
        {
            // stealItem empties the cell in the model; the cell shows its item until GetAward ends.
            int index = UnityDoDesSingle<FriendDataConfigModel>.Get.stealItem(friendModel);
            if (index == -1)
            {
                Tooltip.ShowTooltip("冷却中或没有可偷的能量了");
                return;
            }
            gridItems[index].GetAward();
        });
        next_button.onClick.AddListener(() =>
        {
            FriendModel next = UnityDoDesSingle<FriendDataConfigModel>.Get.ToNextFriend(friendModel);
            if (next == null)
            {
                Tooltip.ShowTooltip("没有可以去的好友了");
                return;
            }
            friendModel = next;
            Refresh();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        friendModel = (data as FriendGridsPanelData).BindFriendModel;
        Refresh();
    }

    private void Refresh()
    {
        name_text.text = friendModel.name;
        GridItemEnum[] gridItemEnums = friendModel.FriendGatherDataModel.gridItemEnums;
        for (int i = 0; i < gridItems.Length; i++)
        {
            gridItems[i].Init(i < gridItemEnums.Length ? gridItemEnums[i] : GridItemEnum.Null);
        }
    }
}
