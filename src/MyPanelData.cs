/// <summary>
/// Open argument for MyPanel; isOne turns on the highlighted withdraw button.
/// </summary>
public class MyPanelData : BaseUIData
{
    public bool isOne;
}
