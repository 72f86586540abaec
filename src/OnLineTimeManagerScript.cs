/*
 * Keeps the number of claimed online rewards in PlayerPrefs under "OnLineGetAwardCount"; the first
 * read stores 0 so the key exists from then on.
 */
using UnityEngine;

//在线奖励
public class OnLineTimeManagerScript : WEBTimeManagerScript
{
    public static int OnLineGetAwardCount
    {
        get
        {
            if (!PlayerPrefs.HasKey("OnLineGetAwardCount"))
            {
                PlayerPrefs.SetInt("OnLineGetAwardCount", 0);
            }

            return PlayerPrefs.GetInt("OnLineGetAwardCount");
        }
        set { PlayerPrefs.SetInt("OnLineGetAwardCount", value); }
    }
}
