/*
 * Fills a progress bar toward 30 minutes of online time each frame; while the online time is 0 the
 * fill is left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnLinePackgeScript : MonoBehaviour
{
    //持续时间
    private int maxOnLineTiem;
    private Image progress_Image;

    void Start()
    {
        maxOnLineTiem = 30 * 60;

        progress_Image = transform.Find("OnLineTimeProgresssBGImage/Progress").GetComponent<Image>();
    }

    void Update()
    {
        if (WEBTimeManagerScript.CurrentOnLineTime == 0)
        {
        }
        else
        {
            // The time is clamped to 0 to 1800 seconds and scaled, so 900 seconds gives 0.5.
            var temp = 1f / maxOnLineTiem * Mathf.Clamp(WEBTimeManagerScript.CurrentOnLineTime, 0, maxOnLineTiem);
            Debug.Log(temp);
            if (temp > 1)
            {
                temp = 1;
            }

            progress_Image.fillAmount = temp;
        }
    }
}
