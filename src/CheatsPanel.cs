/*
 * Shows a dialog about the ad permission. It fills the reward line from GameManager.HBCheatsAward.
 * When opened with CheatsPanelData, it reports whether the permission is set and wires the set
 * button. Pressing that button while the permission is unset flags the game as going to settings,
 * saves the data model and opens the install menu. Either way it then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatsPanel : BaseUI
{
    public Text tishi;
    public Text tishi1;

    public Button shezhi;
    public Button back;

    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<CheatsPanel>();
        });

    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);


        tishi1.text =string.Format("1.设置广告权限后立即获得：      {0}", GameManager.HBCheatsAward);


        if (data != null)
        {
            // Any non-null data is treated as CheatsPanelData; IHave picks the status text and
            // decides whether the set button does anything beyond closing.
            CheatsPanelData mdata = data as CheatsPanelData;
    
            if (mdata.IHave)
            {
                tishi.text = "已设置广告权限！";
            }
            else
            {
                tishi.text = "未设置广告权限！";
                
            }

            // Open can run many times on the same button, so old listeners are removed first;
            // otherwise each reopening would stack one more copy of the handler.
            shezhi.onClick.RemoveAllListeners();

            shezhi.onClick.AddListener(() =>
            {

                if (!mdata.IHave)
                {
                 
                    GameManager.IsOpenSing = true;
                    UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsGoSetting = true;
                    // The IsGoSetting flag is written to storage before the install menu opens, so
                    // it is already saved when control leaves the panel.
                    JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel, null);
                    GameManager.Ins.OpenInstallMenu();
              
                }
                UnityDoDesSingle<UIManager>.Get.HideUI<CheatsPanel>();
             
            });

            if (mdata.isopenins)
            {
                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(false, false, false);
            }
        }


    }
}
