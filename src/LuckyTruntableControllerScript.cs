/*
 * Runs a lucky wheel: a spin count kept in PlayerPrefs under "LuckyDrow", a button that plays a
 * rewarded ad and then spins the pointer, and a short cooldown between spins. The ad callback
 * passes the reward amounts to PointerRotationIE, which tweens the pointer with DOTween and, when
 * the tween ends, credits hb and gold and opens the award panel. The static weatherCurrentRun flag
 * is set while a spin is pending and is checked both before a new spin and by Close, which refuses
 * to hide the panel mid-spin.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LuckyTruntableControllerScript : MonoBehaviour
{
    private Button starLuckyTruntable_but;
    private Transform luckyPointer;
    private int getNumMax = 20;

    private int getNum
    {
        // Every access goes straight to PlayerPrefs, so getNum-- is a read followed by a write,
        // and a missing key reads as getNumMax.
        get { return PlayerPrefs.GetInt("LuckyDrow", getNumMax); }
        set { PlayerPrefs.SetInt("LuckyDrow", value); }
    }

    private Text showLuckyDrow_Text;

    List<AwardConfig> awardConfigs = new List<AwardConfig>();

    void Awake()
    {
        awardConfigs = new List<AwardConfig>()
        {
            new AwardConfig() {probability = 10 / 1f, angle = 40, glod = 200},
            new AwardConfig() {probability = 20 / 1f, angle = 40, hb = 200},
            new AwardConfig() {probability = 30 / 1f, angle = 40, hb = 200},
        };

        // Writes the starting count on first launch only; after that the stored count carries over
        // between sessions.
        if (!PlayerPrefs.HasKey("LuckyDrow"))
        {
            PlayerPrefs.SetInt("LuckyDrow", getNumMax);
        }

        showLuckyDrow_Text = transform.Find("TruntableNumText").GetComponent<Text>();
        starLuckyTruntable_but = transform.Find("StarBagTruntableButton").GetComponent<Button>();

        // ShowLuckyDrowNum uses both the text and the button found above, so it has to come after
        // those two lookups.
        ShowLuckyDrowNum();
        luckyPointer = transform.Find("PrizeBGImage");
        starLuckyTruntable_but.onClick.AddListener(BeganToDraw);
    }

    /// <summary>
    /// Walks the running total of probabilities: a roll of 25 passes 10 and then reaches 30, so the
    /// second entry is returned. The roll is 0 to 99 and the total is 60, so rolls from 61 to 99
    /// return null.
    /// </summary>
    public AwardConfig GetResult()
    {
        int randomPro = UnityEngine.Random.Range(0, 100);

        float pro = 0f;

        for (var i = 0; i < awardConfigs.Count; i++)
        {
            pro += awardConfigs[i].probability;

            if (randomPro <= pro)
            {
                return awardConfigs[i];
            }
        }

        return null;
    }


    private AwardConfig _prize;
    /// <summary>
    /// DateTime.MinValue means no cooldown is running; Update sets it back to MinValue once the end
    /// time has passed.
    /// </summary>
    private DateTime CoolingFinishTime = DateTime.MinValue;

    private float awardBasics;

    /// <summary>
    /// Checks run in order: spins left, then the cooldown, then whether a spin is still pending;
    /// the first failing check ends the click.
    /// </summary>
    private void BeganToDraw()
    {
        if (getNum <= 0)
        {
            Tooltip.ShowTooltip("今日次数已用完");
            return;
        }

        if (CoolingFinishTime != DateTime.MinValue)
        {
            // The cast drops the fraction, so 5.8 seconds left is shown as 5.
            int seconds = (int)CoolingFinishTime.Subtract(System.DateTime.Now).TotalSeconds;
            UnityDoDesSingle<UIManager>.Get.OpenUI<TooltipPanel>(new TooltipPanelData()
            {
                TooltipStr = $"请{seconds}秒后再来 ！"
            });
            return;
        }

        if (weatherCurrentRun == false)
        {
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.LuckyDrawVideo);
            // Everything below runs inside the reward callback, so the spin count, the flag and
            // the cooldown change only when that callback is invoked.
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((float hbNum, float fakeAward) =>
            {
                // 完成广告后刷新任务
                UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs()
                {
                    sign = "turntable",
                    amount = 1
                });

                // Resetting to zero makes the tween's absolute target angle start from a known
                // pointer position.
                luckyPointer.rotation = Quaternion.Euler(Vector3.zero);

                PointerRotationIE((int)hbNum, fakeAward);



                getNum--;

                PlayerPrefs.SetInt("LuckyDrow", getNum);
                ShowLuckyDrowNum();

                weatherCurrentRun = true;

                // 0.1 minutes is a 6-second cooldown.
                CoolingFinishTime = System.DateTime.Now.AddMinutes(0.1);
            },
                   true, "wheel");
        }
    }

    //刷新所有的金币数量
    public void RefreshAward()
    {
        awardBasics = GameManager.Ins.GoldFormula(
                          GameManager.Ins.LevelNumValueFormula(UnityDoDesSingle<GameDataManager>.Get.GameDataModel
                                                                                                .LevelGrade)) *
                      0.1f;

        // Each hb amount is scaled by GameManager.GetCoinFactor() and truncated to int; a factor
        // of 1.5 gives 105, 120 and 150.
        newHbawardConfigs = new List<AwardConfig>()
        {
            new AwardConfig()
            {
                hb = (int) (70 * GameManager.GetCoinFactor()),
                angle = 45
            },
            new AwardConfig()
            {
                hb = (int) (80 * GameManager.GetCoinFactor()),
                angle = 225
            },
            new AwardConfig()
            {
                hb = (int) (100 * GameManager.GetCoinFactor()),
                angle = 315
            },
        };
        // newHbawardConfigs_text must hold at least three Text entries, one per hb amount.
        for (int i = 0; i < newHbawardConfigs.Count; i++)
        {
            newHbawardConfigs_text[i].text = $"{newHbawardConfigs[i].hb}";
        }
    }

    /// <summary>
    /// OnEnable runs after Awake on first activation, so the fields ShowLuckyDrowNum uses are
    /// already set; later activations refresh the shown count.
    /// </summary>
    private void OnEnable()
    {
        ShowLuckyDrowNum();
    }

    List<AwardConfig> newawardConfigs = new List<AwardConfig>()
    {
        new AwardConfig(),
        new AwardConfig(),
        new AwardConfig(),
        new AwardConfig(),
    };

    List<AwardConfig> newHbawardConfigs = new List<AwardConfig>();

    public List<Text> newawardConfigs_text;
    public List<Text> newHbawardConfigs_text;

    /// <summary>
    /// Maps a slot index to a reward: 2, 5 and 8 give the three hb entries, 1, 3, 4, 6, 7, 9 and 10
    /// give a tooltip entry at 270 degrees, and any other index falls through to GetResult.
    /// </summary>
    AwardConfig GetAward(int index)
    {
        switch (index)
        {
            case 8:
                return newHbawardConfigs[2];
            case 1:
            case 3:
            case 4:
            case 6:
            case 7:
            case 9:
            case 10:
                return new AwardConfig()
                {
                    tooltip = 1,

                    angle = 270
                };
            case 2:
                return newHbawardConfigs[0];

            default:
                return GetResult();
            case 5:
                return newHbawardConfigs[1];
        }
    }

    /// <summary>
    /// The extra angle depends on hbnum: 1 to 99 adds 120, 100 to 199 adds 60, anything else adds
    /// 0, so hbnum 150 targets 1500 degrees. RotateMode.FastBeyond360 lets the tween play the four
    /// full turns instead of taking the shortest path.
    /// </summary>
    private void PointerRotationIE(int hbnum, float fakeAward)
    {
        int hbnum2 = 0;
        if (hbnum > 0 && hbnum < 100)
        {
            hbnum2 = 120;
        }
        else if (hbnum >= 100 && hbnum < 200)
        {
            hbnum2 = 60;
        }
        else
        {
            hbnum2 = 0;
        }
        luckyPointer.DORotate(new Vector3(0f, 0f, 1440 + hbnum2), 3f, RotateMode.FastBeyond360)
                    .OnComplete(delegate
                    {
                        // Clearing the flag first lets Close and new spins go ahead as soon as the
                        // tween ends.
                        weatherCurrentRun = false;

                        UnityDoDesSingle<GameDataManager>.Get.AddHb(hbnum, true);

                        UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);
                        // 弹窗

                        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                        {
                            hbMoney = hbnum,
                            Gold = fakeAward,
                            Tooltip = 0,
                            getEnmu = GetEnmu.Confirm,
                            isOpenTian = false
                        });

                        Debug.Log(hbnum + "红包---------金币" + (_prize != null ? _prize.glod.ToString() : ""));
                        ShowLuckyDrowNum();
                    });
    }

    /// <summary>
    /// Ends the cooldown once its end time is in the past, which unblocks BeganToDraw.
    /// </summary>
    private void Update()
    {
        if (CoolingFinishTime != DateTime.MinValue)
        {
            if (CoolingFinishTime.Subtract(System.DateTime.Now).TotalSeconds < 0)
            {
                CoolingFinishTime = DateTime.MinValue;
            }
        }
    }

    /// <summary>
    /// Reads sprites[1], so the sprites array needs at least two elements; at zero spins left the
    /// home panel's wheel red dot is hidden.
    /// </summary>
    void ShowLuckyDrowNum()
    {
        showLuckyDrow_Text.text = "剩余次数:" + getNum;
        starLuckyTruntable_but.GetComponent<Image>().sprite = sprites[1];
        if (getNum <= 0)
        {
            // 隐藏大转盘红点
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().hongdian1.SetActive(false);
        }
    }

    /// <summary>
    /// Static, so the one flag is shared by every instance and can be read by the static Close.
    /// </summary>
    private static bool weatherCurrentRun = false;
    public Sprite[] sprites;

    /// <summary>
    /// Returns true after hiding LuckTurntableCanvas when no spin is pending; otherwise shows a
    /// wait tooltip and returns false.
    /// </summary>
    public static bool Close()
    {
        if (weatherCurrentRun == false)
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<LuckTurntableCanvas>();
            return true;
        }

        Tooltip.ShowTooltip("请等待结算完毕。");

        return false;
    }
}
