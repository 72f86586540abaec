/*
 * Carries the friend whose grid FriendGridsPanel should open.
 */
using UnityEngine;
using LitJson;

public class FriendGridsPanelData : BaseUIData
{
    public FriendModel BindFriendModel;
}
