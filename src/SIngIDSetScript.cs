/*
 * One check-in day tile. In Start it reads the stored check-in count, highlights the tile for the
 * next claimable day, sets its day label and its reward from GameManager.SingInAward[ID - 1], and
 * shows the done marker on days already claimed. CreatSingInScript sets ID right after
 * Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

//签到遍历遍历
public class SIngIDSetScript : MonoBehaviour
{
    public int ID { get; set; }
    /// <summary>
    /// Passed to SinginShow as daynum, the length of the check-in cycle.
    /// </summary>
    private int maxSinginDay = 7;
    public Text showDayNum;
    public Text award;
    public Sprite yellowBG;
    public Sprite greenBG;
    public Sprite sevenGreenBG;
    private Image huiGetSinginButton;
    private Transform accomplishASingIn;
    /// <summary>
    /// Passed as the singin argument; it is not assigned in this class, so it keeps its default
    /// false.
    /// </summary>
    private bool weatherRepetition;

    private int singinNumber;

    // Start is called before the first frame update
    void Start()
    {
        // Read once in Start; a rebuild makes new tiles, which read the updated count.
        singinNumber = SingManagerScript.SingInNumber;
        accomplishASingIn = transform.Find("RedBackground/AccomplishSinginImage");

        SinginShow(weatherRepetition, maxSinginDay);
    }

    private void SinginShow(bool singin, int daynum)
    {
        // With nothing claimed, day 1 is highlighted without checking the date.
        if (singinNumber == 0)
        {
            if (ID == singinNumber + 1)
            {
                transform.GetComponent<Image>().sprite = greenBG;
            }
        }
        else if (SingManagerScript.WeatherSinginDay())
        {
            // Reached only when WeatherSinginDay reports a new day. After all seven days are
            // claimed, singin is false, so the stored count becomes daynum + 1 = 8, while the
            // cached singinNumber in this tile stays 7.
            if (singinNumber >= daynum)
            {
                if (singin == false)
                {
                    SingManagerScript.SingInNumber = daynum + 1;
                }
                else
                {
                    SingManagerScript.SingInNumber = 0;
                }
            }

            // The tile right after the last claimed day is highlighted; day 7 uses its own sprite.
            if (ID == singinNumber + 1)
            {
                if (ID == 7)
                {
                    transform.GetComponent<Image>().sprite = sevenGreenBG;
                }
                else
                {
                    transform.GetComponent<Image>().sprite = greenBG;
                }
            }
        }

        switch (ID)
        {
            case 1:
                showDayNum.text = "第一天";
                // The reward index is ID - 1, so SingInAward needs at least seven entries; with a
                // count of 3, tiles 1 to 3 show the done marker.
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 2:
                showDayNum.text = "第二天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 3:
                showDayNum.text = "第三天";
                award.text = GameManager.SingInAward[ID - 1].ToString();

                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 4:
                showDayNum.text = "第四天";
                award.text = GameManager.SingInAward[ID - 1].ToString();

                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 5:
                showDayNum.text = "第五天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 6:
                showDayNum.text = "第六天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
            case 7:
                showDayNum.text = "第七天";
                award.text = GameManager.SingInAward[ID - 1].ToString();

                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }

                break;
        }
    }
}
