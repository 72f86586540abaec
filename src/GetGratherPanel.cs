using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收集能量页面: 显示收集到的金色/绿色能量和它值的金币, 点击领取
/// </summary>
public class GetGratherPanel : BaseUI
{
    public Image icon_image;//能量图标
    public Sprite[] gridEumSprites;//按 GridItemEnum 排列 (不含 Null)
    public Text num_text;//金币数量
    public Button get_button;//领取按钮

    public override string UIPrefabName => "GetGratherPanel";
    public override string UIDescribe => "收集能量页面";

    private float gold;

    public override void Init()
    {
        base.Init();
        get_button.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<GetGratherPanel>();
            UnityDoDesSingle<GameDataManager>.Get.AddGlod(gold);
            UnityDoDesSingle<GuidanceManager>.Get.NextGuid();
            UnityDoDesSingle<GuidanceManager>.Get.StartGuid();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        GridItemEnum gridItemEnum = (data as GetGratherPanelData).GridItemEnum;
        gold = gridItemEnum == GridItemEnum.Rolden ? GatherPrice.GetRoldenPrice() : GatherPrice.GetGreenPrice();
        icon_image.sprite = gridEumSprites[(int)gridItemEnum - 1];
        num_text.text = gold.ToString();
        // 引导中: HomeGridItem 已走到下一步, 这里显示它 (领取按钮)
        UnityDoDesSingle<GuidanceManager>.Get.StartGuid();
    }
}
