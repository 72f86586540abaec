/// <summary>
/// 收集到的能量
/// </summary>
public class GetGratherPanelData : BaseUIData
{
    public GridItemEnum GridItemEnum;
}
