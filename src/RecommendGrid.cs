/*
 * One row in the recommendation list: SetData fills the texts, binds the install button to
 * download the stored URL, and subscribes to RecommendTool.IconEvent to swap in the icon once it
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendGrid :MonoBehaviour
{
    public RawImage icon;
    private string Url;
    public Text name;
    public Text daxiao;
    public Text downNum;
    public Text pingce;
    public Button install;
    private int id;
    public void SetData(Texture icon,string name,int daxiao,int downNum,string pingce,string Url,int id)
    {
        this.icon.texture = icon;
        this.name.text = name;
        this.daxiao.text = daxiao.ToString() + "M";
        this.downNum.text = downNum.ToString() + "次";
        this.pingce.text = pingce;
        this.Url = Url;
        this.id = id;
        // Listeners are added, not replaced, so each SetData call on the same row adds another
        // click handler and another IconEvent subscription.
        install.onClick.AddListener(() =>
        {
           
            Tooltip.ShowTooltip("已开始下载");
            UnityDoDesSingle<DownLoadTool>.Get.DownLoadInstall(this.Url);
        });

        UnityDoDesSingle<RecommendTool>.Get.IconEvent += (index, textue) =>
        {
            Debug.Log("头像的回调事件");
            // id must equal the entry's index in RecommendTool's list, because the event reports
            // that index.
            if (this.id==index)
            {
                this.icon.texture = UnityDoDesSingle<RecommendTool>.Get.iconList[index];
            }
        };

    }
}
