/*
 * First red-envelope screen for new players. Open resets the visuals and blocks the open button
 * until HttpTool.InitAward returns the real and fake amounts for the current reward eCPM. The open
 * click then shows both amounts and a feed ad, marks the guide finished, saves the game data and
 * reports guide step 1. Hide sets GameManager.IsOpenFee, removes the feed ad and flips adEnum.
 */
using Lean.Pool;
using UnityEngine;
using UnityEngine.UI;

public class OpenHbPanel : BaseUI
{
    private bool IsCanOpen = true;

    public GameObject shou, chaiHb, shou2;

    public Button next, open, tixian;

    public Sprite sprite;

    public Text getnum, getfakenum, sumnum;

    public override string UIPrefabName { get; }
    public override string UIDescribe { get; }

    private bool adEnum;

    private float fristHbAward;
    private float fristFakeHbAward;

    public override void Init()
    {
        base.Init();
        next.onClick.AddListener(() =>
        {
            UIManager.Get.HideUI<OpenHbPanel>();
        });
        tixian.onClick.AddListener(() =>
        {
            UIManager.Get.HideUI<OpenHbPanel>();
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        AdManager.Get.SetOnHome(false);
        IsCanOpen = true;
        open.gameObject.SetActive(true);
        next.gameObject.SetActive(false);
        chaiHb.gameObject.SetActive(false);
        shou2.SetActive(false);
        shou.SetActive(true);
        tixian.GetComponent<Image>().sprite = sprite;
        // IsCanOpen stays false until InitAward's callback sets it; clicks before that only show
        // the "fetching new-player reward data" tooltip.
        IsCanOpen = false;
        var fristEcpm = AdManager.Get.GetRewardEcpm();
        HttpTool.Get.InitAward(fristEcpm, (hb, fakehb) =>
        {
            fristHbAward = hb;
            fristFakeHbAward = fakehb;
            // The eCPM is stored as an int, so any fractional part is dropped.
            UserAdData.first_ecpm = (int)fristEcpm;
            OrderDataConfig.InitOrderData(null);
            IsCanOpen = true;
        });
        // Listeners are cleared before adding, so repeated Opens leave exactly one open handler.
        open.onClick.RemoveAllListeners();
        open.onClick.AddListener(() =>
        {
            if (!IsCanOpen)
            {
                Tooltip.ShowTooltip("正在获取新手奖励数据，请稍后在点击");
                return;
            }
            chaiHb.SetActive(true);
            shou2.SetActive(true);

            getnum.text = fristHbAward.ToString();
            getfakenum.text = fristFakeHbAward.ToString();

            AdManager.Get.ShowFeedAd(0);
            // Guide completion is written to disk at once, before the guide step is reported to
            // the server.
            GameDataManager.Get.GameDataModel.IsFinishGuide = true;
            JsonTool.Save(GameDataManager.Get.GameDataModel);
            HttpTool.Get.UpGuidin(1);
        });
    }

    public override void Hide()
    {
        base.Hide();
        GameManager.IsOpenFee = true;
        AdManager.Get.DisFeedAd();
        adEnum = !adEnum;
    }
}
