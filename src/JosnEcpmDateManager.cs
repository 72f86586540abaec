/*
 * Builds default lookup tables as plain objects. One table maps ecpm ranges to a new-user share
 * and an old-user share. The other maps day ranges to seven amounts, each keyed by a video-count
 * range. Ranges are stored as "low-high" strings and shares as strings, so any reader must parse
 * both.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class JosnEcpmDateManager
{      
    public List<JsonEcpmDivideInto> EcpmDivideInto_Arr;     /*Ecpm划分数组*/
    public List<JsonEcpmFloorOptionDay> EcpmFloorOptionDay_Arr; /*根据新老用户日期后跟脸挡数组数组*/
    /// <summary>
    /// Pairs the first seven arguments, in order, with the fixed video-count ranges from 1-2 up to
    /// 101-1000. Passing fewer than seven arguments throws IndexOutOfRangeException.
    /// </summary>
    public static List<JsonEcpmFloorOption> SaveDay(params int [] number) 
    {
        List<JsonEcpmFloorOption> EcpmOption_Arr = new List<JsonEcpmFloorOption>();
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("1-2", number[0]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("3-9", number[1]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("10-19", number[2]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("20-29", number[3]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("30-50", number[4]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("51-100", number[5]));
        EcpmOption_Arr.Add(new JsonEcpmFloorOption("101-1000", number[6]));
        return EcpmOption_Arr;
    }
    public JosnEcpmDateManager()
    {
        EcpmDivideInto_Arr = new List<JsonEcpmDivideInto>();
        // Shares are converted to text with float.ToString(), which follows the current culture,
        // giving for example "0.25" or "0,25".
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("400-1000", (0.25f).ToString(), (0.2f).ToString()));
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("200-299", (0.3f).ToString(), (0.3f).ToString()));
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("100-199", (0.35f).ToString(), (0.35f).ToString()));
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("51-99", (0.5f).ToString(), (0.4f).ToString()));
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("20-50", (0.55f).ToString(), (0.65f).ToString()));
        EcpmDivideInto_Arr.Add(new JsonEcpmDivideInto("1-19", (0.65f).ToString(), (0.8f).ToString()));

        EcpmFloorOptionDay_Arr = new List<JsonEcpmFloorOptionDay>();

        // In this layout, the day range 2-7 pairs the video-count range 3-9 with 160.
        EcpmFloorOptionDay_Arr.Add(new JsonEcpmFloorOptionDay( "1-1", SaveDay(300, 120, 105, 75, 60, 30, 8)));
        EcpmFloorOptionDay_Arr.Add(new JsonEcpmFloorOptionDay("2-7", SaveDay(260, 160, 112, 80, 64, 30, 8)));
        EcpmFloorOptionDay_Arr.Add(new JsonEcpmFloorOptionDay("8-30", SaveDay(221, 128, 96, 80, 40, 16, 8)));
        EcpmFloorOptionDay_Arr.Add(new JsonEcpmFloorOptionDay("31-1000000", SaveDay(182, 112, 88, 56, 40, 16, 8))); 
    }
}
/*Ecpm划分数据结构*/
public class JsonEcpmDivideInto
{
    public string ecpmNumber;
    public string newUserDivideInto;
    public string oldUserDivideInto;
    /// <summary>
    /// Parameterless constructors let a JSON mapper such as LitJson create these objects before
    /// filling their public fields.
    /// </summary>
    public JsonEcpmDivideInto() { }
    public JsonEcpmDivideInto(string _ecpmNumber, string _newUserDivideInto, string _oldUserDivideInto)
    {
        ecpmNumber = _ecpmNumber;
        newUserDivideInto = _newUserDivideInto;
        oldUserDivideInto = _oldUserDivideInto;
    }
}

public class JsonEcpmFloorOptionDay 
{
    public string dayNumber;
    /// <summary>
    /// Holds seven entries when built by SaveDay.
    /// </summary>
    public List<JsonEcpmFloorOption> EcpmFloorOption_Arr;
    public JsonEcpmFloorOptionDay() { }

    public JsonEcpmFloorOptionDay(string _dayNumber, List<JsonEcpmFloorOption> _EcpmFloorOption_Arr)
    {
        dayNumber = _dayNumber;
        EcpmFloorOption_Arr = _EcpmFloorOption_Arr;
    }
}

public class JsonEcpmFloorOption 
{
    public string lookVideoNumber;
    /// <summary>
    /// The amount paired with lookVideoNumber, taken from the SaveDay arguments.
    /// </summary>
    public int option1RedPage;

    public JsonEcpmFloorOption() { }
    public JsonEcpmFloorOption(string _lookVideoNumber, int _option1RedPage) 
    {
        lookVideoNumber = _lookVideoNumber;
        option1RedPage = _option1RedPage;
    }
}
