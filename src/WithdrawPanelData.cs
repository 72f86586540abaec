/// <summary>
/// UI data for a withdraw panel, adding one flag, isOne, to BaseUIData.
/// </summary>
public class WithdrawPanelData : BaseUIData
{
    public bool isOne;
}
