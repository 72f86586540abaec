/*
 * Describes one withdraw amount option. Its withdrawal count is kept in PlayerPrefs per id, and
 * IsCanWithdraw allows a withdrawal when isInfinite is set or none has been made yet.
 */
using UnityEngine;

public class WithdrawWayConfig
{
    public int id;
    public int canWithdrawWayMoney;
    public bool isInfinite;
    public GetNeedTicket NeedTicket;
    public int unlockNum=1;


    public int withdrawNum
    {
        // The key is the id followed by "withdrawNum", so id 3 uses "3withdrawNum"; a missing key
        // reads as 0.
        get { return PlayerPrefs.GetInt(string.Format("{0}withdrawNum",id), 0); }
        set { PlayerPrefs.SetInt(string.Format("{0}withdrawNum", id), value); }
    }
    public int GetTargetNeedTicket()
    {
        // NeedTicket receives the current count; invoking it while unset throws
        // NullReferenceException.
        return NeedTicket.Invoke(withdrawNum);
    }

    public bool IsCanWithdraw()
    {
        return isInfinite || withdrawNum<1 ;
    }
}

/// <summary>
/// 下一场需要的卷
/// </summary>
/// <returns>卷的数量(求0获取红包券 否则返回的是负数)</returns>
public delegate int GetNeedTicket(int num);
