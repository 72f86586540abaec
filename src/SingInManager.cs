/*
 * Holds sign-in and online-time progress in a SingInModel, loaded lazily through JsonTool and
 * saved back through it, plus two fixed reward lists filled in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SingInModel
{
    public int SingInDayNum;
    public DateTime LastSingInTime;
    public int OnlineTime;
    public int OnlineGetNum;
}
public class SingInManager:UnityDoDesSingle<SingInManager>
{
    private List<int> SingInAward;
    private List<int> OnlineRewards;

    public SingInManager()
    {
        SingInAward = new List<int>()
        {
            40,40,40,50,50
        };
        OnlineRewards = new List<int>()
        {
        40,50,60,70
        };
    }

    private SingInModel singInModel;
    private SingInModel SingInModel
    {
        get
        {
            if (singInModel==null)
            {
                singInModel = JsonTool.Read<SingInModel>();
            }
            return singInModel;
        }
        set { singInModel = value; }
    }
    public void Init()
    {

    }

    private IEnumerator AddTime()
    {
        // OnlineTime grows by one and is saved before the one-second wait. There is no loop, so
        // each started coroutine adds exactly one.
        SingInModel.OnlineTime++;
        Save();
        yield return new  WaitForSeconds(1);
    }

    private void Save()
    {
        JsonTool.Save(SingInModel);
    }
}
