/*
 * Hands out Rolden and Green rewards. A reward's random range depends on how many of that kind
 * have been drawn and on whether GameManager.createDay is above 1. Each Get call raises a
 * PlayerPrefs counter and clamps it to the chosen table's length. It then draws from that table
 * entry and scales the result by GameManager.GetCoinFactor. InitConfigData replaces the four
 * built-in tables with tables parsed from config strings. A table whose string fails to parse gets
 * a built-in list instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GatherPrice : MonoBehaviour
{
    /// <summary>
    /// Counts the Rolden draws made so far. GetRoldenPrice raises it before each draw, so the first
    /// draw reads entry 1.
    /// </summary>
    public static int RoldenIndex
    {
        get
        {
            return PlayerPrefs.GetInt("RoldenIndex", 0);
        }
        set { PlayerPrefs.SetInt("RoldenIndex", value); }
    } 
    
    /// <summary>
    /// Counts Green draws the same way, for GetGreenPrice.
    /// </summary>
    public static int GreenIndex
    {
        get
        {
            return PlayerPrefs.GetInt("GreenIndex", 0);
        }
        set { PlayerPrefs.SetInt("GreenIndex", value); }
    }

    /// <summary>
    /// Entry n serves the nth Rolden draw while createDay is 1 or less. Draws 1-10 use 15-25, draws
    /// 11-30 use 10-20, and every draw from 31 on stays on 5-15.
    /// </summary>
    public static List<Vector2Int> newRoldenPriceConfig = new List<Vector2Int>()
    {
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(15,25),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(5,15),
    };
    /// <summary>
    /// This table is used once createDay is above 1. Draws 1-10 use 10-20, then 5-15, and every
    /// draw from 31 on uses 1-10.
    /// </summary>
    public static List<Vector2Int> oldRoldenPriceConfig = new List<Vector2Int>()
    {
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(10,20),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(5,15),
        new Vector2Int(1,10),
    };
    /// <summary>
    /// This Green table is used while createDay is 1 or less. Draws 1-10 use 10-15, draws 11-30 use
    /// 5-10, and every draw from 31 on uses 3-7.
    /// </summary>
    public static List<Vector2Int> newGreenPriceConfig = new List<Vector2Int>()
    {
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(3,7),
    };
    /// <summary>
    /// This Green table is used once createDay is above 1. It starts with five entries of 10-15,
    /// moves through 5-10 and 3-5, and ends on 2-5 from draw 31 on.
    /// </summary>
    public static List<Vector2Int> oldGreenPriceConfig = new List<Vector2Int>()
    {
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(10,15),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(5,10),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(3,5),
        new Vector2Int(2,5),
    };

    /// <summary>
    /// Each of the four tables is read in its own try block, so one bad string replaces only that
    /// table and the others still load.
    /// </summary>
    [InitConfig]
    public static void InitConfigData(LitJson.JsonData jsonData)
    {
        string des;

        #region 新用户金色能量奖励配置
          try
        {
            // Any exception from reading the key or from parse is caught below. The previous table
            // is then dropped for the built-in list.
            newRoldenPriceConfig = parse(jsonData["newRoldenPriceConfig"].ToString(),out des);
        }
        catch (Exception e)
        {
            Debug.LogError("解析新用户金色能量奖励配置失败--" + e);
            newRoldenPriceConfig = new List<Vector2Int>()
            {
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(15,25),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(5,15),
            };
        }
        #endregion
        
        #region 老用户金色能量奖励配置
          try
        {
            // This is the same pattern for the createDay above 1 Rolden table.
            oldRoldenPriceConfig = parse(jsonData["oldRoldenPriceConfig"].ToString(),out des);
        }
        catch (Exception e)
        {
            Debug.LogError("解析老用户金色能量奖励配置失败--" + e);
            oldRoldenPriceConfig = new List<Vector2Int>()
            {
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(10,20),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(5,15),
                new Vector2Int(1,10),
            };
        }
        #endregion

        #region 新用户普通能量奖励配置
          try
        {
            // This is the same pattern for the createDay 1 or less Green table.
            newGreenPriceConfig = parse(jsonData["newGreenPriceConfig"].ToString(),out des);
        }
        catch (Exception e)
        {
            Debug.LogError("解析新用户普通能量奖励配置失败--" + e);
            newGreenPriceConfig = new List<Vector2Int>()
            {
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(3,7),
            };
        }
        #endregion
        
        #region 老用户普通能量奖励配置
          try
        {
            // This is the same pattern for the createDay above 1 Green table.
            oldGreenPriceConfig = parse(jsonData["oldGreenPriceConfig"].ToString(),out des);
        }
        catch (Exception e)
        {
            Debug.LogError("解析老用户普通能量奖励配置失败--" + e);
            oldGreenPriceConfig = new List<Vector2Int>()
            {
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(10,15),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(5,10),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(3,5),
                new Vector2Int(2,5),
            };
        }
        #endregion
    }
    
    /// <summary>
    /// 解析字符串，转换为整数数组
    /// </summary>
    /// <returns>120-1800,3600-900</returns>
    private static List<Vector2Int> parse(string data,out string des)
    {
        StringBuilder sb = new StringBuilder();
        List<Vector2Int> intList = new List<Vector2Int>();
        // The data must be comma-separated min-max pairs. For example, "10-20,5-15" gives (10,20)
        // and (5,15). An empty entry from a trailing comma, or a negative number, leaves an empty
        // piece, so int.Parse throws and the caller's catch takes over.
        foreach (var item in data.Split(','))
        {
            // Only the first two pieces are read, so "1-2-3" becomes (1,2).
            string[] newItem = item.Split('-');
            intList.Add(new Vector2Int(int.Parse(newItem[0]), int.Parse(newItem[1])));
            // des collects the pairs as Vector2Int initializer text, in the same form as the
            // tables above.
            sb.Append($"new Vector2Int({int.Parse(newItem[0])},{int.Parse(newItem[1])}),");
        }

        des = sb.ToString();
        return intList;
    }

    public static float GetRoldenPrice()
    {
        RoldenIndex++;
        // index begins as the length of whichever table createDay selects. Both the length and the
        // entry come from the same createDay test, so they always refer to one table.
        int index = GameManager.createDay > 1 ? oldRoldenPriceConfig.Count : newRoldenPriceConfig.Count;
        // This caps the counter at the table length, so draws past the end keep using the last
        // entry. For example, RoldenIndex 40 with 31 entries reads position 30, the last.
        index = RoldenIndex > index ? index : RoldenIndex;
        // The counter is 1-based, hence index - 1.
        Vector2Int config = GameManager.createDay > 1 ? oldRoldenPriceConfig[index - 1] : newRoldenPriceConfig[index - 1];
        // Random.Range with ints excludes the upper bound, so (15,25) yields 15 to 24 before the
        // coin factor multiplies it.
        return UnityEngine.Random.Range(config.x, config.y) * GameManager.GetCoinFactor();
    }
    
    public static float GetGreenPrice()
    {
        GreenIndex++;
        int index = GameManager.createDay > 1 ? oldGreenPriceConfig.Count : newGreenPriceConfig.Count;
        index = GreenIndex > index ? index : GreenIndex;
        Vector2Int config = GameManager.createDay > 1 ? oldGreenPriceConfig[index - 1] : newGreenPriceConfig[index - 1];
        // Clamping and the exclusive bound work as in GetRoldenPrice. For example, with createDay
        // 1 and GreenIndex 12, entry 11 of newGreenPriceConfig is (5,10), giving 5 to 9 times the
        // coin factor.
        return UnityEngine.Random.Range(config.x, config.y) * GameManager.GetCoinFactor();
    }
}
