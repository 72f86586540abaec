/*
 * One online-time reward tile whose ID (1 to 4) selects the required online seconds, the label
 * text, the reward from GameManager.OnlineRewards and whether the done marker shows.
 * OnLineGetButScript sets ID right after Instantiate, before Start runs, and reads
 * OnlineTimeLenght each frame to decide whether a tier can be claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class IDOnLineAwardScript : MonoBehaviour
{
    public int ID { get; set; }

    private Text onlineTime;
    private Text awardNum;
    private GameObject accomplishAward;
    private int onlineTimeLenght;

    public int OnlineTimeLenght
    {
        get
        {
            // Zero means the value is not computed yet, so it is filled in from ID on first read,
            // for example ID 3 gives 20 * 60 = 1200 seconds. An ID outside 1 to 4 leaves it 0, so
            // every read returns 0.
            if (onlineTimeLenght == 0)
            {
                switch (ID)
                {
                    case 1:
                        onlineTimeLenght = 2 * 60;
                        break;
                    case 2:
                        onlineTimeLenght = 10 * 60;
                        break;
                    case 3:
                        onlineTimeLenght = 20 * 60;
                        break;
                    case 4:
                        onlineTimeLenght = 30 * 60;
                        break;
                }
            }

            return onlineTimeLenght;
        }
    }

    void Start()
    {
        onlineTime = transform.Find("ShowTimeText").GetComponent<Text>();
        awardNum = transform.Find("ShowRedPackgeImage/Text").GetComponent<Text>();
        accomplishAward = transform.Find("AccomplishGetImage").gameObject;
        // The cases differ only in label and reward index, which is ID - 1, so
        // GameManager.OnlineRewards needs at least four entries.
        switch (ID)
        {
            case 1:
                //判断是否为完成项。
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    // A tier counts as done when its ID is at or below the stored claim count;
                    // with two claims, tiles 1 and 2 show the marker.
                    accomplishAward.SetActive(true);
                }

                onlineTime.text = "2分钟";
                awardNum.text = GameManager.OnlineRewards[0].ToString();
                break;
            case 2:
                //判断是否为完成项。
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    accomplishAward.SetActive(true);
                }

                onlineTime.text = "10分钟";
                awardNum.text = GameManager.OnlineRewards[1].ToString();

                break;
            case 3:
                //判断是否为完成项。
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    accomplishAward.SetActive(true);
                }

                onlineTime.text = "20分钟";
                awardNum.text = GameManager.OnlineRewards[2].ToString();
                break;
            case 4:
                //判断是否为完成项。
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    accomplishAward.SetActive(true);
                }
                
                onlineTime.text = "30分钟";
                awardNum.text = GameManager.OnlineRewards[3].ToString();
                break;
        }
    }
}
