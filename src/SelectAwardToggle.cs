/*
 * A selectable amount entry that wraps a Toggle on the same object. It reports its sibling index
 * through refreshAction when switched on, sets its label, and shows a badge or locks itself for
 * used tiers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SelectAwardToggle :MonoBehaviour
{
    public int id = -1;
    public Action<int> refreshAction;

    public Func<ArrayList> getSelectAwardToggle;

    public Sprite[] ResidueNumSprites;
    void Awake()
    {
        // The id is the toggle's position among its siblings, so the hierarchy order decides which
        // config each toggle selects.
        id = transform.GetSiblingIndex();
        Bind();
    }

    public void Bind()
    {
        gameObject.SetActive(true);
        GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        GetComponent<Toggle>().onValueChanged.AddListener(b =>
        {
            // Switch-off events are ignored, so only the newly selected toggle reports.
            if (!b)
            {
                return;
            }

            refreshAction?.Invoke(id);
           
            
        });
    }

    public void RefUI(string str)
    {
        transform.Find("Text").GetComponent<Text>().text=str;
    }

    public void RefResidueNum(int num)
    {
        // 0 hides the badge and disables the toggle; -1 picks the first sprite and any other value
        // the second. Nothing here re-enables a disabled toggle.
        transform.Find("Image (4)").gameObject.SetActive(num!=0);
        transform.Find("Image (4)").GetComponent<Image>().sprite = ResidueNumSprites[num==-1? 0:1];
        if (num==0)
        {
            GetComponent<Toggle>().interactable = false;
        }
    }

    public void SetToggle(bool isOn)
    {
        GetComponent<Toggle>().isOn=isOn;
    }
}
