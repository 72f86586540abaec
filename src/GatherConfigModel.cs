/*
 * Per-wave item counts for the home grid. NextLevel multiplies CreateTime by 60 to get the wave's
 * countdown in seconds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GatherConfigModel
{
    public List<GatherBatchConfigModel> GatherConfig;
}

[System.Serializable]
public class GatherBatchConfigModel : RandItemEunmModel
{
    public float CreateTime;
    public override string ToString()
    {
        return string.Format("RoldenNum-{0}- GreenNum-{1}-RedpacketNum-{2}", RoldenNum, GreenNum, RedpacketNum);
    }
}

public class RandItemEunmModel
{
    public int RoldenNum;
    public int GreenNum;
    public int RedpacketNum;
}
