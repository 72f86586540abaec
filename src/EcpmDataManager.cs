/*
 * Turns a watched ad into a red-package count using the tables in jsondata. One figure comes from
 * the ad's ecpm band and the user's new or old share. The other comes from the user's day band and
 * watch count, and the larger of the two is returned. Bands are "min-max" strings with both ends
 * included. Init leaves jsondata unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
/// <summary>
/// 数量引擎
/// </summary>
public class EcpmDataManager
{
    [InitConfig]
    public static void Init(JsonData json)
    {

    }

    public static JosnEcpmDateManager jsondata = new JosnEcpmDateManager();
    /// <summary>
    /// 计算几次广告红包
    /// </summary>
    /// <param name="ecpm">看的广告ecpm</param>
    /// <param name="lookVideoNum">第几次看广告</param>
    public static  int GetRedPackageNumber(double ecpm, int lookVideoNum)
    {
       
        int ecpmredNum = GetEcpmRedNumber(jsondata, ecpm);
        int flooroptionDayredNum = GetFloorOptionDayRedNumber(jsondata, lookVideoNum);
        if (ecpmredNum > flooroptionDayredNum)
        {
            return ecpmredNum;
        }
        return flooroptionDayredNum;

    }
    /// <summary>
    /// 用户天数
    /// </summary>
    public static int userDays
    {
        get
        {
            return GameManager.createDay+1;
        }
    }

    /// <summary>
    /// Takes the last day band containing userDays, then the last watch-count band within it
    /// containing lookVideoNum, and returns that band's option1RedPage. If no band matches at
    /// either step, the null model is dereferenced and a NullReferenceException is thrown.
    /// </summary>
    private static int GetFloorOptionDayRedNumber(JosnEcpmDateManager jsondata, int lookVideoNum)
    {
        List < JsonEcpmFloorOptionDay > jsondayarr = jsondata.EcpmFloorOptionDay_Arr;
        JsonEcpmFloorOptionDay floorOptionDayModel = null;
        for (int i = 0; i < jsondayarr.Count; i++)
        {
            string[] dayarr = jsondayarr[i].dayNumber.Split('-');
            int minData = int.Parse( dayarr[0]);
            int maxData = int.Parse(dayarr[1]); 
            if (GetSection(userDays, minData, maxData))
            {
                floorOptionDayModel = jsondayarr[i];
            }
        }
        JsonEcpmFloorOption floorOption = null;
        for (int i = 0; i < floorOptionDayModel.EcpmFloorOption_Arr.Count; i++)
        {
            string[] lookVideoarr = floorOptionDayModel.EcpmFloorOption_Arr[i].lookVideoNumber.Split('-');
            int lookvideominData = int.Parse(lookVideoarr[0]);
            int lookvideomaxData = int.Parse(lookVideoarr[1]);
            if (GetSection(lookVideoNum, lookvideominData, lookvideomaxData))
            {
                floorOption = floorOptionDayModel.EcpmFloorOption_Arr[i];
            } 
        }
        return floorOption.option1RedPage;
    }

    /// <summary>
    /// 获取数量
    /// </summary>
    /// <param name="jsondata">配置表</param>
    /// <param name="ecpm">广告ecpm</param>
    private static  int GetEcpmRedNumber(JosnEcpmDateManager jsondata, double ecpm)
    {
        JsonEcpmDivideInto jsonDivideModel = null;
        List<JsonEcpmDivideInto> jsonEcpm = jsondata.EcpmDivideInto_Arr;
        Debug.Log("JosnEcpmDateManager" + jsonEcpm.Count);
        // A later matching band replaces an earlier one, so when bounds overlap the last row wins.
        for (int i = 0; i < jsonEcpm.Count; i ++)
        {
            string[] arr = jsonEcpm[i].ecpmNumber.Split('-');
            int minData =int.Parse( arr[0]);
            int maxData = int.Parse(arr[1]);
            if (GetSection(ecpm, minData, maxData))
            {
                jsonDivideModel = jsonEcpm[i];
            }

        }
        float userDivideInto;
        // Day-1 users (createDay 0) use newUserDivideInto; from day 2 on, oldUserDivideInto is
        // used.
        if (userDays > 1)
        {
            userDivideInto = float.Parse(jsonDivideModel.oldUserDivideInto);
        }
        else
        {
            userDivideInto = float.Parse(jsonDivideModel.newUserDivideInto);
        }
        // Example: ecpm 50 with a share of 0.4 gives (int)(50 * 10 * 0.4) = 200; the cast
        // truncates toward zero.
        return (int)(ecpm * 10 * userDivideInto);
   
    }

    /// <summary>
    /// Both ends are included, so 100 matches both 0-100 and 100-200.
    /// </summary>
    private static bool GetSection(double current, int min,int max)
    {
        if (current >= min && current <= max)
        {
            return true;
        }
        return false;
    }
}
