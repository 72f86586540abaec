/*
 * Handles the check-in claim button, found by its scene path under "SinginCanvas(Clone)". Start
 * leaves it enabled only when nothing is claimed yet, or a new day has come and fewer than seven
 * days are claimed; otherwise it is disabled. A click opens AwardPanel with the next day's reward.
 */
using UnityEngine;
using UnityEngine.UI;

//签到按钮
public class SingInbutScript : MonoBehaviour
{
    private Button getSinginAward;
    private int singinNumber;
    public CreatSingInScript creatSingInScript;

    void Start()
    {
        getSinginAward = GameObject.Find("SinginCanvas(Clone)/SinginBGImage/GetSingINAwardBUT").GetComponent<Button>();
        getSinginAward.onClick.AddListener(SinginButton);

        singinNumber = SingManagerScript.SingInNumber;

        // Because of the || short-circuit, WeatherSinginDay is not called while the count is 0,
        // before any claim time is stored.
        if (singinNumber == 0 ||
            SingManagerScript.WeatherSinginDay())
        {
            if (SingManagerScript.SingInNumber < 7)
            {
                transform.Find("Image").gameObject.SetActive(false);
                return;
            }
        }

        // Reached when no claim is available; the child "Image" stays visible as well.
        getSinginAward.enabled = false;
    }

    private void SinginButton()
    {
        Debug.Log("领取");

        // The reward index is the count itself, so a count of 2 gives SingInAward[2], the third
        // day's reward.
        Debug.Log(singinNumber + "-=------------" + GameManager.SingInAward[singinNumber]);

        // 弹出见证奇迹弹窗
        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
        {
            getEnmu = GetEnmu.Common,
            hbMoney = GameManager.SingInAward[SingManagerScript.SingInNumber],
            AdCommonFront = () =>
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.DailyCheckinVideo);
            },
            GetAction = (hb, fakehb) =>
            {
                // The claim time is stored with the count, once the reward is taken. Incremented
                // before the rebuild so the new tiles show this day as done.
                SingManagerScript.LastSingInTime = WEBTimeManagerScript.CurrentTime;
                SingManagerScript.SingInNumber++;
                transform.Find("Image").gameObject.SetActive(true);
                getSinginAward.enabled = false;
                // creatSingInScript must be assigned, since the rebuild refreshes every tile from
                // the new count.
                creatSingInScript.CreatSinginNum();

                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {
                    hbMoney = hb,
                    Gold = fakehb,
                    getEnmu = GetEnmu.Confirm,
                    isOpenTian = false,
                });
            }
        });
    }
}
