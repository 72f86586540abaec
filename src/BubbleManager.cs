/*
 * Spawns one bubble at a time after a delay, up to a daily maximum, with the count kept in
 * PlayerPrefs under "DayGetNum".
 */
using LitJson;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class BubbleManager : MonoBehaviour
{
    public static BubbleManager ins;
    public Sprite[] sprites;
    //间隔时间
    public int intervalTime=120;
    float delayTime;
    //一天的次数
    public int DayGetNum
    {
        get
        {
            return PlayerPrefs.GetInt("DayGetNum", 0);
        }
        set
        {
            PlayerPrefs.SetInt("DayGetNum", value);
        }
    }

    /// <summary>
    /// 气泡金币红包间隔
    /// </summary>
    int bagjg = 5;
    int chuindex = 0;
    void Start()
    {
        ins = this;
        Generate();
    }


    /// <summary>
    /// 生成气泡
    /// </summary>
   public async void Generate()
    {
        // Stops generating once the day's count reaches the daily maximum.
        if (DayGetNum>= GameDataManager.Get.BubbleEveryDayMaxNum)
        {
            return;
        }
        // At the start of each block of five bubbles, one slot from 0 to 4 is drawn as the bag.
        // For example, count 5 draws 2, so the bubble spawned at count 7 is the bag.
        if(DayGetNum % bagjg == 0)
        {
            //随机在0 1  2 3 4
            chuindex =Random.Range(0, bagjg);
        }
        //这样子方便及时更改气泡间隔
        bool isbag = DayGetNum % bagjg == chuindex;
        delayTime = 5;
        // The first bubble, at stored count 0, waits 14 seconds and later ones wait 5. The count
        // rises only after the wait.
        await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(DayGetNum == 0 ? 14 : delayTime));
        DayGetNum += 1;
        Debug.LogWarning("出现气泡");
        GameObject bubble = new GameObject();
        Image image=bubble.AddComponent<Image>();
        image.sprite = this.sprites[0];
        image.SetNativeSize();
      
        bubble.AddComponent<CanvasRenderer>();
        bubble.transform.SetParent(GameObject.Find("UIRoot/Default/HomeMainPlane(Clone)").transform, false);
        bubble.transform.SetAsLastSibling();

        bubble.transform.localScale= Vector3.one;
        
        // Unity runs Start after AddComponent returns, so Bubble reads isBag in time.
        bubble.AddComponent<Bubble>().isBag=isbag;
        bubble.AddComponent<GraphicRaycaster>();
    }
    
}
