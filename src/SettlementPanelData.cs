/// <summary>
/// Settlement result data: reward count, red-envelope money and a win flag.
/// </summary>
public class SettlementPanelData : BaseUIData
{
    public int rewarnum;

    public int hbMoney;

    public bool Iswin;
}
