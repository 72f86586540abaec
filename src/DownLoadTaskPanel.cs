/*
 * Front end for DownLoadTaskTool. The start button claims the reward once the tool reports the
 * task accomplished, and starts the task otherwise. Its sprite switches between s and get to match
 * that state.
 */
using UnityEngine;
using UnityEngine.UI;


public class DownLoadTaskPanel : BaseUI
{
    public Button back;
    public Button start;
    public Text tooltip;
    public Sprite s;
    public Sprite get;

    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }



    public override void Init()
    {
        base.Init();
        start.onClick.AddListener(Click);

        back.onClick.AddListener(()=>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<DownLoadTaskPanel>();
        });


        // The tool calls this callback with its completion state, so the button sprite updates
        // while the panel stays open; true selects get.
        UnityDoDesSingle<DownLoadTaskTool>.Get.refreshView = (b) =>
        {

            start.GetComponent<Image>().sprite = b ? get:s;
        
        };

    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        // The sprite is read again on each open because the task may have finished while the panel
        // was hidden.
        start.GetComponent<Image>().sprite = UnityDoDesSingle<DownLoadTaskTool>.Get.IsAccomplish?get:s;

        int mydata = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AccomplishDownLoadTaskNum;

        refreshCiShuView();

        UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(false, false, false) ;
    }

    public  void refreshCiShuView()
    {
        // Remaining count is five minus the tasks finished today, for example 2 finished shows 3
        // left.
        tooltip.text = string.Format("今日剩余{0}次", 5-UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AccomplishDownLoadTaskNum) ;
    }


    void Click()
    {
        if (UnityDoDesSingle<DownLoadTaskTool>.Get.IsAccomplish)
        {
            UnityDoDesSingle<DownLoadTaskTool>.Get.GetAward();
        }
        else
        {
          
            StartTask();

        }
    }

    void StartTask()
    {
        UnityDoDesSingle<DownLoadTaskTool>.Get.StartTask();
    }



}
