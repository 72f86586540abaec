/*
 * Withdrawal record list. Each Open queries the WeChat records and writes them into rows kept in
 * queryList. Rows are reused across openings by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordPanel : BaseUI
{
    public override string UIPrefabName => "";

    public override string UIDescribe => "";
    public Button back;
    List<GameObject> queryList = new List<GameObject>();
    /// <summary>
    /// Row template; it shares its name with Component.gameObject, so inside this class gameObject
    /// means this template, not the panel's own object.
    /// </summary>
    public GameObject gameObject;
    public Transform parent;
    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(()=>
        {
            UIManager.Get.HideUI<RecordPanel>();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // Rows fill in the query callback, not during Open itself.
        HttpTool.Get.WXQuery(l =>
        {
            for (int i = 0; i < l.Count; i++)
            {
                // A new row is created only when the index is past the rows already kept: with 3
                // rows and 5 records, rows 0 to 2 are rewritten and 2 new rows are added.
                if(queryList.Count < i + 1)
                {
                  var   obj = Instantiate(gameObject, parent);
                    obj.transform.Find("jine").GetComponent<Text>().text = l[i].fee.ToString();
                    obj.transform.Find("driqi").GetComponent<Text>().text ="到账日期："+ l[i].time_fmt;
                    obj.transform.Find("sriqi").GetComponent<Text>().text ="申请日期："+ l[i].time_fmt;
                    obj.transform.Find("des").GetComponent<Text>().text = l[i].des;
                    queryList.Add(obj);
                }
                else
                {
                    var obj = queryList[i];
                    obj.transform.Find("jine").GetComponent<Text>().text = l[i].fee.ToString();
                    obj.transform.Find("driqi").GetComponent<Text>().text = "到账日期：" + l[i].time_fmt;
                    obj.transform.Find("sriqi").GetComponent<Text>().text = "申请日期：" + l[i].time_fmt;
                    obj.transform.Find("des").GetComponent<Text>().text = l[i].des;
                }
            }
        });
    }
}
