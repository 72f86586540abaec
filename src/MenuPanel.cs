/*
 * Bottom menu bar shown at the Middle UI level. Init records the bar's resting position and wires
 * the task, friends, wheel and sign-in buttons. Each of these buttons is refused during
 * settlement, and each click that gets through clears ContinuousClickHB.IsCanShow. Open slides the
 * bar up to the recorded Y. Hide slides it down to -400 without calling base.Hide, so the bar
 * stays an open panel, only moved off screen. The task badge follows TaskManager.RefreshTaskTotip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : BaseUI
{
    public Button TpButton, task, qiandao, my, recommend;

    public GameObject taskNumTotip;

    public override string UIPrefabName => "MenuPanel";
    public override string UIDescribe => "下方菜单栏";
    public override UILevel UILevel => UILevel.Middle;

    private Vector3 point;

    private bool isone;

    public override void Init()
    {
        base.Init();
        // The position captured here is the target Y that Open slides back to; it must be read
        // before any Hide moves the bar.
        point = this.transform.position;
        task.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            UIManager.Get.OpenUI<TaskPanel>();
            ContinuousClickHB.IsCanShow = false;
        });
        TpButton.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            UIManager.Get.OpenUI<FriendListPanel>();
            ContinuousClickHB.IsCanShow = false;
        });
        my.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            // The wheel opens only when LuckyTruntableControllerScript.Close() returns true; a
            // false result leaves the click with no effect.
            if (!LuckyTruntableControllerScript.Close())
                return;
            UIManager.Get.OpenUI<LuckTurntableCanvas>();
            isone = false;
            ContinuousClickHB.IsCanShow = false;
        });
        qiandao.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            UIManager.Get.OpenUI<SinginCanvas>();
            isone = false;
            ContinuousClickHB.IsCanShow = false;
        });

        TaskManager.Get.RefreshTaskTotip += RefreshTaskTotip;
    }
    void Update()
    {

    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        transform.DOMoveY(point.y, 0.3f).SetEase(Ease.OutCirc);
    }

    public override void Hide()
    {
        // base.Hide is not called here, so UIManager still counts the bar as open while it sits at
        // y = -400.
        transform.DOMoveY(-400, 0.3f).SetEase(Ease.OutCirc);
    }

    void RefreshTaskTotip(int num)
    {

        // A positive count shows the badge with that number; zero or a negative count hides it.
        if (num > 0)
        {
            taskNumTotip.SetActive(true);
            taskNumTotip.GetComponentInChildren<Text>().text = num.ToString();
        }
        else
        {
            taskNumTotip.SetActive(false);
        }
    }
    public void OpenMyPanel(bool isone = false)
    {
        UIManager.Get.HideUI<TaskPanel>();
        UIManager.Get.OpenUI<LuckTurntableCanvas>();
        isone = false;
        ContinuousClickHB.IsCanShow = false;
    }
    /// <summary>
    /// Stores the caller's flag in the isone field; HomeMainPlane passes GuideManager's IBeStart
    /// here.
    /// </summary>
    public void OpenWPanel(bool isone = false)
    {
        this.isone = isone;
        UIManager.Get.OpenUI<WithdrawPanel>();
        isone = false;
        ContinuousClickHB.IsCanShow = false;
    }

    public void OpenZhuan()
    {

    }

    public void OpenPlayPanel()
    {
    }
}
