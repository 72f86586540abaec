/*
 * Runs a step-by-step guidance tour over the registered GuidanceItem targets, keyed by Ids that
 * start at 0. CurrId -1 means no tour is running. ReStart sets CurrId to 0, and StartGuid
 * highlights the item with that Id through MutiRect and shows the tooltip with the same Id. Once
 * no item has the current Id, the tour ends: CurrId returns to -1, the mask and tooltip hide and
 * MaskPanel closes. Awake opens MaskPanel to take its MutiRect and tooltip table.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuidanceManager : UnityDoDesSingle<GuidanceManager>
{
    public MutiRect MutiRect;
    public Dictionary<int, GuidanceTooltipItem> GuidanceTooltipItems = new Dictionary<int, GuidanceTooltipItem>();
    private GuidanceTooltipItem last;
    private void Awake()
    {
        MutiRect = UnityDoDesSingle<UIManager>.Get.OpenUI<MaskPanel>().MutiRect;
        GuidanceTooltipItems = UnityDoDesSingle<UIManager>.Get.GetPanel<MaskPanel>().GuidanceTooltipItems;
    }
    public int CurrId = -1;
    Dictionary<int, GuidanceItem> GuidanceItems = new Dictionary<int, GuidanceItem>();

    public bool IsGuid()
    {
        if(CurrId == -1)
        {
            return false;
        }
        return true;
    }
    public void ReStart()
    {
        CurrId = 0;
        StartGuid();
    }
    public bool StartGuid()
    {
        if (CurrId == -1)
        {
            return false;
        }
        // Ids must follow each other without gaps. With items 0, 1 and 3, the tour ends after step
        // 1 because Id 2 is missing.
        if (GuidanceItems.TryGetValue(CurrId,out GuidanceItem item))
        {
            MutiRect.gameObject.SetActive(true);
            MutiRect.enabled = false;
            if (item.GuidanceItemEnum == GuidanceItemEnum.Rect)
            {
                MutiRect.AddRect(item.gameObject.GetComponent<RectTransform>());
            }
            else if(item.GuidanceItemEnum == GuidanceItemEnum.Circle)
            {
                MutiRect.AddCircle(item.gameObject.GetComponent<RectTransform>());
            }
            else
            {
                MutiRect.AddAll();
            }
            MutiRect.enabled = true;
            // A step with no tooltip leaves the previous tooltip showing.
            if (GuidanceTooltipItems.TryGetValue(CurrId, out GuidanceTooltipItem tooltipItem))
            {
                if (last != null)
                {
                    last.gameObject.SetActive(false);
                }
                last = tooltipItem;
                last.gameObject.SetActive(true);
            }
            return true;
        }
        else
        {
            CurrId = -1;
            MutiRect.gameObject.SetActive(false);
            if (last != null)
            {
                last.gameObject.SetActive(false);
            }
            UnityDoDesSingle<UIManager>.Get.HideUI<MaskPanel>();
            return false;
        }

    }
    public void NextGuid()
    {
        // Does nothing while no tour runs, so it cannot restart a finished tour; use ReStart for
        // that.
        if (CurrId == -1)
        {
            return;
        }
        CurrId++;
    }
    public void Add(GuidanceItem guidanceItem)
    {
        // Dictionary.Add throws on a duplicate key, so every GuidanceItem needs its own Id.
        GuidanceItems.Add(guidanceItem.Id, guidanceItem);
    }

}
