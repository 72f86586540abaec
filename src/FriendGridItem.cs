/*
 * Grid cell on a friend's board. Collecting a non-empty cell shows the check mark and waits 1.4
 * seconds. For anything but a Redpacket it opens the reward panel and counts a "play" task, and
 * then it empties the cell.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class FriendGridItem : GridItem
{
    //选中
    public Image checked_image;
    public override void Init(GridItemEnum bindGridItemEnum)
    {
        base.Init(bindGridItemEnum);
    
        // Init also runs at the end of GetAward, so the check mark is hidden again once the cell
        // is emptied.
        checked_image.gameObject.SetActive(false);
    }

    public override async System.Threading.Tasks.Task GetAward()
    {
        base.GetAward();
        if (this.bindGridItemEnum == GridItemEnum.Null)
        {
            return;
        }

        checked_image.gameObject.SetActive(true);
        //发放奖励
        await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(1.4f));
        if (this.bindGridItemEnum != GridItemEnum.Redpacket)
        {
            Debug.Log(this.bindGridItemEnum);
            UnityDoDesSingle<UIManager>.Get.OpenUI<GetGratherPanel>(new GetGratherPanelData() { GridItemEnum = this.bindGridItemEnum });
            UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "play", amount = 1 });
        }
        Init(GridItemEnum.Null);
    }


}
