/*
 * Each frame, shows the tanhao badge when a check-in is available, by the same test
 * SingInbutScript uses, or when any online tier is reached but not claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinginTanhaoShwo : MonoBehaviour
{
    public GameObject tanhao;
void Update()
    {
        //判断该不该显示感叹号。
        if (SingManagerScript.SingInNumber == 0 || SingManagerScript.WeatherSinginDay())
        {
            if (SingManagerScript.SingInNumber < 7)
            {
                tanhao.SetActive(true);
            }
            else
            {
                tanhao.SetActive(false);
            }
        }
        else
        {
            tanhao.SetActive(false);
        }

        //判断在线
        for (int i = 3; i >= 0; i--)
        {
            // Thresholds mirror IDOnLineAwardScript. A reached, unclaimed tier also shows the badge.
            if (IDoRTime(i+1) <= WEBTimeManagerScript.CurrentOnLineTime)
            {
                // This loop can only turn the badge on, so it is shown when either the check-in or
                // an online tier is pending.
                if (i+1 > OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    tanhao.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// 得到奖励所需的时间
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int IDoRTime(int id)
    {
        // Ids 1 to 4 give 120, 600, 1200 and 1800 seconds; any other id gives 0.
        switch (id)
        {
            case 1:
                return 120;
            case 2:
                return 600;
            case 3:
                return 1200;
            case 4:
                return 1800;

            default:
                return 0;
        }
    }
}
