/*
 * Static wrapper over the Java class com.solrezo.x1.x1Tool. Each method passes its arguments
 * unchanged to a static Java method, and the AndroidJavaClass handle is created on first use and
 * reused afterwards. It derives from MonoBehaviour but keeps no instance state.
 */
using UnityEngine;

public class X1Tool : MonoBehaviour
{
    private static AndroidJavaClass tempx1;
    private static AndroidJavaClass X1 {
        get {
            // The lazy creation has no lock, so two threads making the first call at the same
            // moment could each build a handle, and the last assignment wins.
            if (tempx1 == null) {
                tempx1 = new AndroidJavaClass("com.solrezo.x1.x1Tool");
            }
            return tempx1;
        }
    }

    public static void Init(AndroidJavaObject active)
    {
        X1.CallStatic("Init", active);
    }

    public static void AdShow(string mAdId,int adtypeid,string type)
    { 
        X1.CallStatic("SNCCShow", mAdId, adtypeid, type);
    }
    public static void AdClick(string mAdId, int adtypeid, string type)
    {
        X1.CallStatic("SNCCClick", mAdId, adtypeid, type);
    }

    /// <summary>
    /// Argument order matters because Java receives them positionally: firm id, type, placement id,
    /// ad id, then the price as a double.
    /// </summary>
    public static void TopOnAdShow(int adtypeid, string type, string placementId,string mAdId ,double ecpm)
    {
        X1.CallStatic("SNCCTopOnShow", adtypeid, type, placementId, mAdId, ecpm);
    }

    public static void Withdraw(string id,float amount){
        // The float amount is sent with an empty string as the third Java argument.
        X1.CallStatic("SNCCWithdraw", id, amount, "");
    }

    public static void SetUserId(string userid)
    {
        X1.CallStatic("SNCCSetUserId", userid);
    }

    /// <summary>
    /// The proxy object goes to Java, which answers later by invoking the proxy's callback method.
    /// </summary>
    public static void IsRiskUser(riskCallback riskCallback)
    {
        X1.CallStatic("IsRiskUser", riskCallback);
    }

    public static void LOGIN()
    {
        X1.CallStatic("SNCCLOGIN");
    }




}
