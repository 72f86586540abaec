/*
 * Player profile panel showing red-envelope money, gold, the WeChat name and avatar, and withdraw
 * and record buttons. Init subscribes the gold and money texts to GameDataManager and saves the
 * withdraw button's original parent. When MyPanelData.isOne is true, Open moves the withdraw
 * button under the hand pointer shou. In every other case the button goes back to its saved
 * parent. The withdraw click passes the remembered isone on to WithdrawPanel and restores the
 * button's place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyPanel : BaseUI
{
    public override string UIPrefabName { get; }
    public override string UIDescribe { get; }

    public Text hb, glod;
    public Text name;
    public InputField code;
    public Button TiXian;
    public Button record;
    public GameObject shou;
    public RawImage icon;

    private Transform tixianParant;


    private bool isone;

    public override void Init()
    {
        base.Init();
        // The original parent is saved here, before Open can ever reparent the button under shou.
        tixianParant = TiXian.transform.parent;
        GameDataManager.Get.GlodUpdateAction += ((float g) => glod.text = g.ToString());
        GameDataManager.Get.HbMoneyUpdateAction += ((int g) => hb.text = g.ToString());
        // Adding zero leaves the amounts as they are; it runs right after the two subscriptions
        // above.
        GameDataManager.Get.AddGlod(0);
        GameDataManager.Get.AddHb(0, true);
        TiXian.onClick.AddListener(() =>
        {
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("网络连接不可用");
                return;
            }
            UIManager.Get.OpenUI<WithdrawPanel>(new WithdrawPanelData() { isOne = isone });
            shou.SetActive(false);
            // After a highlighted click the button returns to its normal parent, so the next Open
            // starts from the usual layout.
            if (TiXian.transform.parent != tixianParant)
            {
                TiXian.transform.SetParent(tixianParant);
            }
        });
        record.onClick.AddListener(() =>
        {
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("网络连接不可用");
                return;
            }
            UIManager.Get.OpenUI<RecordPanel>();
        });
        HttpTool.Get.refreshWxData += delegate (string n, Texture t)
        {
            name.text = n;
            icon.texture = t;
        };
        name.text = GameDataManager.Get.GameDataModel.WxName;
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        isone = false;
        icon.texture = GameDataManager.Get.WxIcon;
        // With data, isOne picks the highlighted or normal layout; null data always gives the
        // normal layout.
        if (data != null)
        {
            var vs = data as MyPanelData;
            if (vs.isOne)
            {
                shou.SetActive(true);
                // Being first among shou's children, the button is drawn before, and so beneath,
                // shou's other children.
                TiXian.transform.SetParent(shou.transform);
                TiXian.transform.SetAsFirstSibling();
            }
            else
            {
                shou.SetActive(false);
                if (TiXian.transform.parent != tixianParant)
                {
                    TiXian.transform.SetParent(tixianParant);
                }
            }
            // Remembered so that the withdraw click can forward it to WithdrawPanel.
            isone = vs.isOne;
        }
        else
        {
            shou.SetActive(false);
            if (TiXian.transform.parent != tixianParant)
            {
                TiXian.transform.SetParent(tixianParant);
            }
        }
    }
    public override void Hide()
    {
        base.Hide();
    }
}
