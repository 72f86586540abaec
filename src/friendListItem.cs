/*
 * One row of the friend list. BindData shows a friend's name and icon and wires the go button to
 * open that friend's grid panel. Update recomputes, every frame, the time left until a temporary
 * friend vanishes and until a cooldown ends. Once the friend has vanished it removes the friend
 * and the row; once the cooldown is over it calls CoolingFinish and sends RefreshListSiblingEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class friendListItem : MonoBehaviour
{
    public Text name_text, downTiem_text;
    public Button go_button;
    public Image icon_image;

    private FriendModel BindFriendModel;


    public FriendModel GetBindFriendModel()
    {
        return BindFriendModel;
    }
    public void BindData(FriendModel BindFriendModel)
    {
        this.BindFriendModel = BindFriendModel;
        name_text.text = this.BindFriendModel.name;
        // GetIcon needs iconIndex already assigned; GetFriendModels assigns it.
        icon_image.sprite = this.BindFriendModel.GetIcon();

        go_button.onClick.RemoveAllListeners();
        go_button.onClick.AddListener(() =>
       {
           UnityDoDesSingle<UIManager>.Get.OpenUI<FriendGridsPanel>(new FriendGridsPanelData() { BindFriendModel = this.BindFriendModel });
       });

    }

    private void Update()
    {
        if (BindFriendModel != null)
        {
            System.Text.StringBuilder timeDownText = new System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(BindFriendModel.vanishTime))
            {
                downTiem_text.enabled = true;

                System.TimeSpan t = System.DateTime.Parse(BindFriendModel.vanishTime).Subtract(System.DateTime.Now);
                // The cast applies to TotalSeconds before dividing, so fractions are dropped:
                // 3725.9 seconds shows 01:02:05.
                int hour = (int)t.TotalSeconds / 3600;
                int min = ((int)t.TotalSeconds % 3600) / 60;
                int sec = ((int)t.TotalSeconds % 3600) % 60;

                timeDownText.AppendLine("临时好友" + string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec) + "后移除");

                if (t.TotalSeconds < 0f)
                {
                    // Removing the friend saves the list. The row is then destroyed, and Update
                    // returns at once so nothing more is written this frame.
                    UnityDoDesSingle<FriendDataConfigModel>.Get.RemoveFriend(BindFriendModel);

                    Destroy(this.gameObject);
                    return;
                }
            }
            else
            {
                downTiem_text.enabled = false;
            }


            if (!string.IsNullOrEmpty(BindFriendModel.coolingFinishTime))
            {
                downTiem_text.enabled = true;

                System.TimeSpan t = System.DateTime.Parse(BindFriendModel.coolingFinishTime).Subtract(System.DateTime.Now);
                int hour = (int)t.TotalSeconds / 3600;
                int min = ((int)t.TotalSeconds % 3600) / 60;
                int sec = ((int)t.TotalSeconds % 3600) % 60;

                timeDownText.AppendLine(string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec) + "后冷却");

                // The go button stays disabled while the cooldown runs. When the cooldown ends,
                // the button is re-enabled, the friend gets a new grid and the event is sent, and
                // the return skips the text update for that frame.
                go_button.interactable = false;
                if (t.TotalSeconds < 0f)
                {
                    go_button.interactable = true;
                    UnityDoDesSingle<FriendDataConfigModel>.Get.CoolingFinish(BindFriendModel);
                    TypeEventSystem.SendEvent<RefreshListSiblingEvent>();
                    return;
                }
            }
            else
            {
                go_button.interactable = true;
            }

            downTiem_text.enabled = true;
            downTiem_text.text = timeDownText.ToString();
        }

    }


}
