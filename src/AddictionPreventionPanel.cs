/*
 * Runs a real-name check: on confirm it validates a name and an 18-character ID number locally,
 * asks a remote service whether they match, and reports adult or minor status through
 * AddictionPreventionSystem.Certification before showing the win or lose view. The two-argument
 * ChackCode does the blocking HTTP POST, and the one-argument overload reads the birth date out of
 * the ID number. Open can jump straight to the lose view.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Text.RegularExpressions;

public class AddictionPreventionPanel : BaseUI
{
    public InputField name;
    public InputField code;
    public Text nameTooltip;
    public Text codeTooltip;
    public Button queren;
    public Toggle gou;
    public GameObject main;
    public GameObject win;
    public GameObject lose;

    public override string UIPrefabName => "AddictionPreventionPanel";

    public override string UIDescribe => "防沉迷面板";

    public override void Init()
    {
        base.Init();
        // Checks stop at the first failure: empty name, bad ID shape, unticked agreement toggle,
        // then the remote match. Both tooltips are hidden first so only the current error shows.
        queren.onClick.AddListener(() => {
            nameTooltip.gameObject.SetActive(false);
            codeTooltip.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(name.text))
            {
                nameTooltip.gameObject.SetActive(true);
                nameTooltip.text = "请输入名字";
            }
            else
            {
                // Tests shape only: a non-zero digit and five more digits, a year starting 18, 19,
                // 2 or 3, a month from 01 to 12, a day pattern, three digits and a final digit or
                // X/x.
                Regex r = new Regex(@"(^[1-9]\d{5}(18|19|([23]\d))\d{2}((0[1-9])|(10|11|12))(([0-2][1-9])|10|20|30|31)\d{3}[0-9Xx]$)");
                if (string.IsNullOrEmpty(code.text) || !r.IsMatch(code.text))
                {
                    codeTooltip.gameObject.SetActive(true);
                    codeTooltip.text = "请输入正确的身份证号";
                }
                else
                {
                    if (!gou.isOn)
                    {
                        Tooltip.ShowTooltip("请勾选认证服务协议");
                    }
                    else
                    {
                        // Only a confirmed name-number match reaches Certification, which gets
                        // true when the holder is at least 18.
                        if (ChackCode(name.text, code.text))
                        {
                            AddictionPreventionSystem.Certification(ChackCode(code.text));

                            if (ChackCode(code.text))
                            {
                                win.gameObject.SetActive(true);
                            }
                            else
                            {
                                lose.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            Tooltip.ShowTooltip("输入的身份证号和姓名不匹配！");
                        }
                    }
                }
            }
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // With isShibai set, the panel opens on the lose view and hides the form and the win view.
        if ((data as AddictionPreventionPanelData).isShibai)
        {
            lose.gameObject.SetActive(true);
            main.gameObject.SetActive(false);
            win.gameObject.SetActive(false);
        }
        
    }

    public void Guan()
    {
        UIManager.Get.HideUI<AddictionPreventionPanel>();
    }

    public void Quit()
    {
        Application.Quit();
    }


    private bool ChackCode(string name, string code)
    {        
        var host = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://dfidveri.market.alicloudapi.com";
        var path = "/verify_id_name";
        var method = "POST";
        var appcode = "YOUR_APPCODE";
        var headers = "";
        // Both values are percent-escaped and sent as a form-encoded request body, not in the URL.
        var querys = "id_number=" + Uri.EscapeDataString(code) + "&name=" + Uri.EscapeDataString(name);

        var url = host + path;
        HttpWebRequest httpRequest = null;
        HttpWebResponse httpResponse = null;

        if (0 < headers.Length)
        {
            url = url + "?" + headers;
        }


        if (host.Contains("https://"))
        {
            httpRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
        }
        else
        {
            httpRequest = (HttpWebRequest)WebRequest.Create(url);
        }

        httpRequest.Method = method;
        httpRequest.Headers.Add("Authorization", "APPCODE " + appcode);
        httpRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

        JsonData data;
        try
        {
            if (0 < querys.Length)
            {
                byte[] data1 = Encoding.UTF8.GetBytes(querys);
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data1, 0, data1.Length);
                }

            }
            httpResponse = (HttpWebResponse)httpRequest.GetResponse();
        }
        catch (WebException ex)
        {
            // HTTP error statuses arrive as a WebException whose Response still carries a body,
            // and that body is then parsed like any other.
            httpResponse = (HttpWebResponse)ex.Response;
        }
        // No network or a timeout leaves no response at all.
        if (httpResponse == null)
        {
            return false;
        }

        //输出查询信息
        Console.WriteLine(httpResponse.StatusCode);
        Console.WriteLine(httpResponse.Method);
        Console.WriteLine(httpResponse.Headers);
        Stream st = httpResponse.GetResponseStream();
        using StreamReader reader = new StreamReader(st, Encoding.GetEncoding("utf-8"));
        var str = reader.ReadToEnd();
        Debug.Log(str);
        try
        {
            data = JsonMapper.ToObject(str);
            // True only for status "OK" with state "1"; other values, a missing key or unparsable
            // text all end in false.
            if (data["status"].ToString() == "OK")
            {
                if(data["state"].ToString() == "1")
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {
            Debug.Log("校验身份证信息解析失败");
        }
        return false;
    }

    private bool ChackCode(string code)
    {
        // Characters 6 to 13 hold the birth date as yyyyMMdd. On the 18th birthday AddYears(18)
        // equals Today, which is not greater, so the result is true; a day earlier it is false.
        var birthday = DateTime.ParseExact(code.Substring(6, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        if (birthday.AddYears(18) > DateTime.Today)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
