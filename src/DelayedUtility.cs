using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedUtility : UnityDoDesSingle<DelayedUtility>
{

    /// <summary>
    /// 延时执行函数
    /// </summary>
    /// <param name="func">执行的函数</param>
    /// <param name="Dtime">延时的时间</param>
    public Coroutine DelayedFunc(Action func, float Dtime)
    {
        // Keep the returned Coroutine to cancel it with StopCoroutine on this singleton.
        return StartCoroutine(delayed(func, Dtime));
    }


    /// <summary>
    /// 延时循环执行函数
    /// </summary>
    /// <param name="func">执行的函数</param>
    /// <param name="Dtime">执行后会延时多长时间再次执行</param>
    public Coroutine DelayedWhileFunc(Action func, float Dtime)
    {
        return StartCoroutine(daleyedWhile(func, Dtime));
    }


    /// <summary>
    /// 延时执行协同
    /// </summary>
    /// <param name="func">需要执行的函数</param>
    /// <param name="Dtime">延时的时间</param>
    /// <returns></returns>
    private IEnumerator delayed(Action func, float Dtime)
    {
        yield return new WaitForSeconds(Dtime);
        func?.Invoke();
    }

    /// <summary>
    /// 延时循环比协同
    /// </summary>
    /// <param name="aciont">需要执行的函数</param>
    /// <param name="Dtime">延时时间</param>
    /// <returns></returns>
    private IEnumerator daleyedWhile(Action aciont, float Dtime)
    {
        // func runs at once, then again every Dtime seconds. This repeats until the coroutine is
        // stopped or this object is destroyed.
        while (true)
        {
            aciont?.Invoke();
            yield return new WaitForSeconds(Dtime);
        }
    }
}
