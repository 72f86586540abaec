/// <summary>
/// Data-less event sent by friendListItem when a friend's cooldown ends.
/// </summary>
public class RefreshListSiblingEvent
{
}
