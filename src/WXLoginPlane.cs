/*
 * Login screen whose button calls WXTool.LogIn with "GameManager" and "GetCode", but only when the
 * agreement toggle is on. AddictionPreventionSystem.IsSwitch decides whether go is shown and
 * whether the toggle starts unchecked. Update clears AdManager's home flag every frame while the
 * screen is active, and Hide sets it back to true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WXLoginPlane : BaseUI
{
    public Button login_button;
    public Toggle toggle;
    public GameObject go;
    public static bool IsLoginIng;
    public override string UIPrefabName => "WXLoginPlane";

    public override string UIDescribe => "微信授权登录";

    public override void Init()
    {
        base.Init();
        login_button.onClick.AddListener(() =>
        {
            if (!toggle.isOn)
            {
                Tooltip.ShowTooltip("请同意用户协议");
                return;
            }
            WXTool.LogIn("GameManager", "GetCode");
        });
        go.SetActive(AddictionPreventionSystem.IsSwitch);
        toggle.isOn = !AddictionPreventionSystem.IsSwitch;
    }
    private void Update()
    {
        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);
    }

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.SetOnHome(true);
    }
}
