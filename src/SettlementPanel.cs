/*
 * Builds the end-of-level result screen and wires its buttons to the reward flow for a win or a
 * loss. Init caches the start positions of the reward text and the "three" button, so it must run
 * before Open, which restores them each time. On a loss, only the "three" button is shown, and it
 * returns to the main scene. On a win, the buttons either claim a red-packet amount (the "three"
 * button after a reward ad, with a multiplier) or add gold and then reopen this same panel with a
 * freshly rolled red-packet amount. A delayed coroutine may show a feed ad, and Hide stops that
 * coroutine and dismisses the feed ad.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanel : BaseUI
{
    public Sprite[] winloseSprite;
    public Sprite[] awardTotipSprite;
    public Sprite[] AwardMultiplicitySprite;
    public Sprite restart;
    public Button three;
    public Button next;
    public Button next2;
    public Button putonglingqu;
    public Slider tootip_slider;
    public Image awardImage;
    public Text rewardNum_text;
    public Text tootipt_text;
    public Text AwardMultiplicity_text;
    public Text tishiqian_text;
    /// <summary>
    /// Start positions cached in Init, because Open moves these objects and must put them back on
    /// each later call.
    /// </summary>
    private Vector3 point;
    private Vector3 threepoint;
    #region 视频
    private bool adEnum = true;
    /// <summary>
    /// Handle to the delayed feed-ad coroutine started on a win, kept so Hide can stop it if the
    /// panel closes before the delay ends.
    /// </summary>
    private Coroutine downLoad;
    private Coroutine downad;
    #endregion

    public Transform kuang;
    private int isopenFeedIndex;
    public override string UIPrefabName
    {
        get
        {
            return "SettlementPanel";
        }
    }

    public override string UIDescribe
    {
        get
        {
            return "结算页面";
        }
    }

    public override void Init()
    {
        base.Init();
        AwardMultiplicity_text = three.GetComponentInChildren<Text>();

        point = rewardNum_text.transform.localPosition;
        threepoint = three.transform.localPosition;
    }

    /// <summary>
    /// Maps a reward multiplier to its sprite slot in AwardMultiplicitySprite, so a multiplier of 2
    /// uses slot 0 and a multiplier of 3 uses slot 1.
    /// </summary>
    public int getIndex(int index)
    {
        return index - 2;
    }
    public override void Open(BaseUIData data)
    {
        base.Open(data);
        var mdata = data as SettlementPanelData;
        // Open runs again on the same instance, since the win flow reopens this panel, so earlier
        // listeners are cleared first; otherwise one click would also fire every handler from
        // earlier openings.
        three.onClick.RemoveAllListeners();
        next.onClick.RemoveAllListeners();
        next2.onClick.RemoveAllListeners();
        putonglingqu.onClick.RemoveAllListeners();
        
        next.gameObject.SetActive(false);
        putonglingqu.gameObject.SetActive(false);
        next2.gameObject.SetActive(true);

        bool isopenHb = false;

        // Counts the levels left in the current cycle of five. On a win with LevelGrade 7, (7-1)%5
        // = 1 gives num 4. With LevelGrade 6, 5%5 = 0 gives num 5, the case where passing this
        // level pays the red packet.
        int num = 5 - (((mdata.Iswin) ? (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade-1) : UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade) % 5);
        if (num != 5)
        {
            tootipt_text.text = $"还差{num}关可领取红包";
        }else
        {
            tootipt_text.text = "通过本关可领取红包";
            isopenHb = true;
        }
        rewardNum_text.gameObject.SetActive(true);
        // The loss branch shifts this button up by 150, so its position is reset here or the
        // shifts would pile up across openings.
        three.transform.localPosition = threepoint;

        if (mdata.Iswin)
        {
            putonglingqu.gameObject.SetActive(true);
            // Clears any upward shift left by an earlier feed ad before a new one may be shown.
            kuang.transform.localPosition = Vector3.zero;
            float delay = Adup.GetDelayedTime();
            if (delay != 0)
            {
                downLoad = StartCoroutine(Tool.DelayedAction(() =>
                {
                    // The frame is raised by a fifth of the screen height only when ShowFeedAd
                    // reports that the ad was shown.
                    if(UnityDoDesSingle<AdManager>.Get.ShowFeedAd(1))
                    kuang.transform.localPosition = Vector3.zero + Vector3.up * (float)Screen.height / 5;
                }, delay));
            }

            tootip_slider.gameObject.SetActive(true);
            // Fills the slider toward the next red packet: num 4 gives 1, and num 5 gives 0, which
            // is shown as a full 5 because the packet is due now.
            tootip_slider.value = (5 - num == 0) ? 5 : 5 - num;
        }
        else
        {
            //失败
            three.transform.localPosition += new Vector3(0,150);
            rewardNum_text.gameObject.SetActive(false);
            three.GetComponent<Image>().sprite = restart;

            tishiqian_text.gameObject.SetActive(false);
            tootip_slider.gameObject.SetActive(false);
            tootipt_text.gameObject.SetActive(false);
            AwardMultiplicity_text.enabled = false;
            three.onClick.AddListener((() =>
            {
                GameManager.Ins.GoMain();
            }));
            // A loss stops here, so none of the reward setup below runs.
            return;
        }

        // The red-packet layout needs both a nonzero amount and the feature switched on; otherwise
        // the gold layout below is used.
        if (mdata.hbMoney !=0 && UnityDoDesSingle<GameDataManager>.Get.IsOpenHB)
        {
            tishiqian_text.gameObject.SetActive(true);
            tishiqian_text.text = $"当前余额：{UnityDoDesSingle<GameDataManager>.Get.HbMoney}红包币≈{Tool.ConvertRMB(UnityDoDesSingle<GameDataManager>.Get.HbMoney)}元";
            tootipt_text.gameObject.SetActive(true);
            awardImage.sprite = awardTotipSprite[1];
            awardImage.SetNativeSize();
            int leftTime;
            // leftTime returns the day's remaining multiplied claims, and -1 hides the count text
            // at the next steps.
            int index = UnityDoDesSingle<GameDataManager>.Get.GetAwardMultiplicity(out leftTime);
            Debug.Log("几倍" + index.ToString());
            AwardMultiplicity_text.enabled = true;
            // The returned multiplier picks the button sprite through getIndex, so it must be at
            // least 2 to give a valid slot.
            three.GetComponent<Image>().sprite = AwardMultiplicitySprite[getIndex(index)];
            AwardMultiplicity_text.gameObject.SetActive(leftTime!=-1);
            AwardMultiplicity_text.text = $"今日剩余{leftTime}次";

            three.onClick.AddListener(delegate
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.PassHBCoinVideo);
                // After the reward ad, the payout is the base amount times the multiplier; for
                // example, 100 at multiplier 3 grants 300.
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(delegate (float hbNum, float fakeAward)
                {
                    GameManager.Ins.GoMain(true);
                    UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(
                        new AwardPanelData()
                        {
                            hbMoney = mdata.hbMoney * index,
                            Gold = fakeAward,
                            getEnmu = GetEnmu.Confirm,
                            GetAction = (hb, fakehb) =>
                            {
                                // isopenHb is captured from Open, so the red-packet panel follows
                                // the award only when this level completed a cycle of five.
                                if (isopenHb)
                                {
                                    UnityDoDesSingle<UIManager>.Get.OpenUI<OpenHbPanel>();
                                }
                            }
                        });
                });
            });

            next.onClick.AddListener(delegate 
            {
                GameManager.Ins.GoMain(true); 
                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(
                    new AwardPanelData()
                    {
                        hbMoney = mdata.hbMoney,
                        getEnmu = GetEnmu.Confirm,
                        GetAction = (hb,fakehb) =>
                        {
                            if (isopenHb)
                            {
                                UnityDoDesSingle<UIManager>.Get.OpenUI<OpenHbPanel>();
                            }
                        }
                    });
            });

            // The other two buttons forward their clicks to next's listener, each keeping its own
            // event, so the RemoveAllListeners above clears each of them alone.
            putonglingqu.onClick.AddListener(next.onClick.Invoke);
            next2.onClick.AddListener(next.onClick.Invoke);
            Debug.Log(mdata.hbMoney.ToString());
            rewardNum_text.text = mdata.hbMoney.ToString();
            // Puts the amount text back at its cached start position.
            rewardNum_text.transform.localPosition = point;
        }
        else
        {
            // Gold layout: the progress widgets are hidden, and the button's multiplier text is
            // turned off.
            tishiqian_text.gameObject.SetActive(false);
            tootip_slider.gameObject.SetActive(false);
            tootipt_text.gameObject.SetActive(false);
            awardImage.sprite = awardTotipSprite[0];
            awardImage.SetNativeSize();
            three.GetComponent<Image>().sprite = AwardMultiplicitySprite[1];
            AwardMultiplicity_text.enabled = false;

            three.onClick.AddListener(delegate
            {
                Debug.Log(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade.ToString());
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(mdata.Iswin ? StatisticsConfig.EventId.TaskWin : StatisticsConfig.EventId.EndlessWin);

                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(delegate (float hbNum, float fakeAward)
                {
                    if (!UnityDoDesSingle<GameDataManager>.Get.IsOpenHB || !mdata.Iswin)
                    {
                        // With the red-packet feature off, play goes back to the main scene;
                        // otherwise this panel is reopened with a new amount from
                        // DiamondAwardRange, which sends it into the red-packet branch when that
                        // amount is nonzero.
                        GameManager.Ins.GoMain();
                    }
                    else if (mdata.Iswin)
                        UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>((BaseUIData)new SettlementPanelData()
                        {
                            Iswin = mdata.Iswin,
                            hbMoney = GameManager.Ins.DiamondAwardRange(),
                        });

                    // Watching the ad triples the gold reward, while the plain buttons below grant
                    // it once.
                    UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum * 3);

                });
            });

            next.onClick.AddListener(delegate
            {
                if (!UnityDoDesSingle<GameDataManager>.Get.IsOpenHB || !mdata.Iswin)
                {
                    GameManager.Ins.GoMain();
                }
                else if (mdata.Iswin)
                    UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>((BaseUIData)new SettlementPanelData()
                    {
                        Iswin = mdata.Iswin,
                        hbMoney = GameManager.Ins.DiamondAwardRange(),
                    });
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum);
            });

            next2.onClick.AddListener(() =>
            {
                if (!UnityDoDesSingle<GameDataManager>.Get.IsOpenHB || !mdata.Iswin)
                {
                    GameManager.Ins.GoMain();
                }
                else if (mdata.Iswin)
                    UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>((BaseUIData)new SettlementPanelData()
                    {
                        Iswin = mdata.Iswin,
                        hbMoney = GameManager.Ins.DiamondAwardRange(),
                    });
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum);
            });
            // Resizes the award image to the sprite chosen above, and the text then shows the gold
            // amount instead of a red-packet amount.
            awardImage.SetNativeSize();
            rewardNum_text.text = mdata.rewarnum.ToString();
        }
    }

    public override void Hide()
    {
        base.Hide();
        // The delayed coroutine is stopped so that a feed ad cannot appear or move the frame after
        // the panel is hidden.
        if(downLoad != null)
        {
            StopCoroutine(downLoad);
            downLoad = null;
        }
        if (downad!=null)
        {
            StopCoroutine(downad);
            downad = null;
        }
        // Dismisses any feed ad that is already showing, since stopping the coroutine only
        // prevents one that has not yet appeared.
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
    }
}
