/*
 * Shows the forced-update panel: the new version, a download button and a fallback link, all taken
 * from CoerceUpdate. Pressing the button hides it, shows the progress slider and calls
 * CoerceUpdate.DownLoadApk with two callbacks. The finish callback brings the button back, and the
 * progress callback moves the slider and the percent text. Tapping the link opens the download url
 * in the browser when one is set. Opening the panel also pauses AdManager's fullscreen countdown
 * timer.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UpdatePanel : BaseUI
{
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }
    public Image jindu;
    public Text url;
    public Text version;
    public Text tooltip;
    public Text jindu_text;
    public Slider tiao;
    private string apkurl;
    public override void Init()
    {
        base.Init();
        jindu.fillAmount = 1;
        tooltip.text = "有新的版本需要更新，请点击按钮立即下载，<color=red>更新过程中请勿关闭游戏</color>";
        version.text = "V" + CoerceUpdate.DownLoadVersion;
        url.text = "如果长时间未下载，请点击：\n<color=#0068FF>" + CoerceUpdate.DownLoadApkUrl + "</color>";
        tiao.gameObject.SetActive(false);
        jindu.GetComponent<Button>().onClick.AddListener(() =>
        {
            jindu.fillAmount = 0;
            tooltip.text = "<color=red>更新过程中请勿关闭游戏！</color>";
            jindu.gameObject.SetActive(false);
            tiao.gameObject.SetActive(true);
            CoerceUpdate.DownLoadApk(() => 
            {
                jindu.gameObject.SetActive(true);
                tiao.gameObject.SetActive(false);
            }, s =>
            {
                tiao.value = s;
                // Progress is truncated, not rounded, so 0.456 shows as 45%.
                jindu_text.text = ((int)(s * 100)).ToString() + "%";
            });
        });
        url.transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!string.IsNullOrEmpty(CoerceUpdate.DownLoadApkUrl))
            {
                Application.OpenURL(CoerceUpdate.DownLoadApkUrl);
            }
        });
        
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // Pausing here keeps a fullscreen ad timer from running while the update panel is open.
        UnityDoDesSingle<AdManager>.Get.PasueFullScenecountDownTimer();
    }
}
