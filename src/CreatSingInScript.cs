/*
 * Builds the seven-day check-in grid: six tiles from SingIn in two rows of three, plus one
 * SingInSeven tile below them, each given its day number through SIngIDSetScript. Calling
 * CreatSinginNum again destroys the tiles from the previous call first, so the grid can be rebuilt
 * after a claim.
 */
using System.Collections.Generic;
using UnityEngine;

//生成签到遍历
public class CreatSingInScript : MonoBehaviour
{
    public GameObject SingIn;
    public GameObject SingInSeven;
    private int count;

    private List<GameObject> singin_ListArr;

    void Start()
    {
        CreatSinginNum();
    }

    public void CreatSinginNum()
    {
        if (singin_ListArr == null)
        {
            singin_ListArr = new List<GameObject>();
        }
        else
        {
            for (int i = 0; i < singin_ListArr.Count; i++)
            {
                Destroy(singin_ListArr[i]);
            }

            singin_ListArr.Clear();
        }

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                count++;
                GameObject temp = Instantiate(SingIn, transform);
                // Tiles sit 300 apart across and 200 apart down, so i = 1, j = 2 places the sixth
                // tile at (676, -276).
                temp.transform.localPosition = new Vector3(76 + j * 300, -76 - i * 200, 0);
                temp.GetComponent<SIngIDSetScript>().ID = count;
                singin_ListArr.Add(temp);

                // The seventh tile is made once, right after the sixth; resetting count to 0 makes
                // the next call number its tiles from 1 again.
                if (count >= 6)
                {
                    GameObject SingSeven = Instantiate(SingInSeven, transform);
                    SingSeven.transform.localPosition = new Vector3(375, -480, 0);
                    singin_ListArr.Add(SingSeven);
                    SingSeven.transform.GetComponent<SIngIDSetScript>().ID = 7;
                    count = 0;
                }
            }
        }
    }
}
