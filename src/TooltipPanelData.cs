/// <summary>
/// Payload for TooltipPanel.Open, whose TooltipStr becomes the popup's text.
/// </summary>
public class TooltipPanelData : BaseUIData
{
    public string TooltipStr;
}
