/*
 * Upgrade row that shows level, amount and cost, and raises Upgrad with a flag when its button is
 * clicked; it also advances the guide while one is running. isAdsUp is stored in PlayerPrefs under
 * a key per upEnum, so each row keeps its own flag across sessions.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePlane : MonoBehaviour
{
    public Text level_text;
    public Text num_text;
    public Text cost_text;
    public Button up_button;
    public Sprite[] sprites;
    public UnityEngine.UI.Image icon;
    public int upEnum;
    public GameObject shou;
    public GameObject ke;
    bool isAdsUp
    {
        get
        {
            // A stored 0, which is also the default for a missing key, means true, and any other
            // value means false; upEnum 2 uses key IsadsUp2.
            int temp = PlayerPrefs.GetInt(string.Format("IsadsUp{0}", upEnum), 0);
            if (temp == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetInt(string.Format("IsadsUp{0}", upEnum), value == true ? 0 : 1);
        }
    }

    private void Start()
    {
        Upgrad += (b) => { if (b == false) { isAdsUp = true; } };
        up_button.onClick.AddListener(() =>
        {
            // With isNoGold set, a true flag is cleared and the click raises true. With isNoGold
            // unset, the click raises false, and the Start handler restores the flag to true.
            if(isNoGold)
            {
                if (isAdsUp)
                {
                    isAdsUp = !isAdsUp;
                }
            }
            Upgrad?.Invoke(isNoGold == true && !isAdsUp);
            if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
                Debug.Log("下一个");
            }
        });
    }
    public void UpdateView(float l, float n, string cost)
    {
        level_text.text = string.Format("（{0}级）", l);
        num_text.text = string.Format("{0}", n);
        cost_text.text = cost ?? "";
    }
    bool isNoGold;
    public Action<bool> Upgrad;
}
