/*************************************************
* 描述：篮球弹力调试类
*************************************************/

using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine ;
using UnityEngine.Events ;
using UnityEngine.UI ;
/// <summary>
/// Drives a power gauge built on a Slider. Init sets the range and the fixed bands. Repeated
/// AddPowerValue calls swing the value between 0 and maxPower while turning the needle, and Judge
/// turns the current value into a multiplier by band. SetArticlePower adds the visible band strips.
/// </summary>
public class RandArticlePower : MonoBehaviour
{
    public Text text;
    //最大力量文本
    public Text maxPower_text;
    //弹力值
    Slider slider;
    [UnityEngine.SerializeField, UnityEngine.Header("最大的力量")]
    public float maxPower = 200;
    //速度
    public  float speed = 0.3f;
    // 各个区间
    ArticleScope[] _1bei =  new ArticleScope[2];
    /// <summary>
    /// Each of these arrays holds two mirrored bands, index 0 below the blue centre and index 1
    /// above it, filled by SetFixedPower. Judge rebuilds the same bands itself instead of reading
    /// them.
    /// </summary>
    ArticleScope[] _08bei = new ArticleScope[2];
    ArticleScope[] _06bei = new ArticleScope[2];
    ArticleScope[] _04bei =new ArticleScope[2];
    ArticleScope[] _02bei = new ArticleScope[2];
    //指针转动
    public Transform zhizhen;
    public RectTransform greengo;
    public RectTransform bluego;
    public RectTransform greenParant;
    public RectTransform blueParant;
    /// <summary>
    /// Strips created by Generate. Init(true) destroys all of them so that repeated setups do not
    /// pile up.
    /// </summary>
    List<GameObject> stripList = new List<GameObject>();
    ArticleScope blueScope;
    /// <summary>
    /// Needle and strip rotations map 0 to minAngle and maxPower to maxAngle in a straight line.
    /// </summary>
    public float maxAngle;
    public float minAngle;

    /// <summary>
    /// Set in Init and read by SetPointSize, so Init must run first.
    /// </summary>
    RectTransform thisrectTransform;

    private void Start()
    {
    }
    /// <summary>
    /// 初始根据区间算长度
    /// </summary>
    /// <param name="blueScope"></param>
    /// <param name="greenScopes"></param>
    public void SetArticlePower(ArticleScope blueScope, params ArticleScope[] greenScopes)
    {
        // Each call adds strips; only Init(true) removes earlier ones.
        Generate(bluego, blueParant, blueScope);
        Generate(greengo, greenParant, greenScopes);
    }
    private void Generate(Transform go, Transform parant, params ArticleScope[] Scopes)
    {
        // The template is hidden and only its clones are shown and recorded in stripList.
        go.gameObject.SetActive(false);
        for (int i = 0; i < Scopes.Length; i++)
        {
            ArticleScope scope = Scopes[i];

            Transform b = Transform.Instantiate<Transform>(go, parant);
            stripList.Add(b.gameObject);
            b.gameObject.SetActive(true);
            RectTransform rect = b.GetComponent<RectTransform>();
            NewSetPointSize(scope, rect);
        }
    }
    /// <summary>
    /// 设定区间
    /// </summary>
    /// <param name="resscope"></param>
    /// <param name="rectgo"></param>
    void SetPointSize(ArticleScope resscope, RectTransform rectgo)
    {
        // Maps a band edge to an x offset across the gauge width, centred on 0. Example: width
        // 400, maxPower 200, start 100 gives 400 * 0.5 - 200 = 0. The strip is placed at the left
        // edge (-200), tweens to 0 over 0.3 s, and is sized from start to end.
        float length = (thisrectTransform.sizeDelta.x * (resscope.startScope / maxPower)) - thisrectTransform.sizeDelta.x / 2;
        rectgo.localPosition = new Vector2(-thisrectTransform.sizeDelta.x / 2, 0);
        rectgo.DOLocalMoveX(length, 0.3f).SetEase(DG.Tweening.Ease.InOutCirc);
        float length2 = (thisrectTransform.sizeDelta.x * (resscope.endScope / maxPower)) - thisrectTransform.sizeDelta.x / 2;
        rectgo.sizeDelta = new Vector2(length2 - length, rectgo.sizeDelta.y);
    }

    void NewSetPointSize(ArticleScope resscope, RectTransform rectgo)
    {
        // The fill is one third of the band's share of maxPower, so a band covering 0..maxPower
        // fills 0.333. Example: the band 40..60 out of 200 gives 0.1 * 0.333 = 0.0333.
        double ll = (resscope.endScope - resscope.startScope) / (double)(maxPower);
        double yy = 0.333 * ll;

        rectgo.GetChild(0).GetComponent<Image>().fillAmount = (float)yy;
        // The strip turns over 1 s to the angle of its start value. Example: with minAngle 90 and
        // maxAngle -90, a start at half of maxPower gives 0 degrees.
        float angle1Percent = resscope.startScope / (maxPower);
        float angle1 = minAngle + (maxAngle - minAngle) * angle1Percent;
        rectgo.DORotate(new Vector3(0, 0, angle1), 1);
    }
    public float GetMaxPower()
    {
        return maxPower;
    }
    /// <summary>
    /// Caches the RectTransform and Slider, so it must run before AddPowerValue, Judge or
    /// SetPointSize. With isRestPwoerNum true, old strips are destroyed and the fixed bands
    /// recomputed. The speed direction resets, the value restarts at 1 and the needle at minAngle.
    /// </summary>
    public void Init(bool isRestPwoerNum = true)
    {

        thisrectTransform = GetComponent<RectTransform>();
        slider = GetComponent<Slider>();
        currSpeed = speed;
        if (isRestPwoerNum)
        {
            foreach (var item in stripList)
            {
                Destroy(item);
            }
            stripList.Clear();
            SetFixedPower();
            maxPower_text.text = maxPower.ToString();
        }
        slider.maxValue = maxPower;
        slider.value = 1;
        zhizhen.rotation = Quaternion.Euler(0, 0, minAngle);

    }

    float currSpeed;
    private float Jspeed()
    {
        // Between 30% and 70% of maxPower the step is 1.5 times larger, so the needle crosses the
        // middle faster.
        if (slider.value > (maxPower * 0.3f) && slider.value < (maxPower * 0.7f))
        {
            return 1.5f;
        }
        return 1;

    }

   /// <summary>
    /// 增加力度
    /// </summary>
    public float AddPowerValue()
    {
        // Each call adds maxPower * currSpeed * the Jspeed factor. Example: maxPower 200 and speed
        // 0.3 take value 1 to 61, then to 151 (step 90), then 211, which the Slider clamps to 200,
        // so the direction flips. The flip depends on the Slider clamping to exactly maxValue or
        // 0.
        slider.value = slider.value + (maxPower * currSpeed * Jspeed());
        if (slider.value == slider.maxValue || slider.value == 0)
        {
            currSpeed = -currSpeed;
        }
        zhizhen.rotation = Quaternion.Euler(0, 0, ComputingAngle(slider.value, maxPower));
        return Mathf.RoundToInt(slider.value);
    }

    void SetFixedPower()
    {
        // Splits maxPower into 11 equal steps. Blue takes steps 5 to 6 in the middle, and each
        // multiplier pair sits one step further out on both sides, down to _02bei at 0–1 and
        // 10–11. With maxPower 200 a step is about 18.18, so blue runs from about 90.9 to 109.1.
        var percent3 = maxPower * 1.0f / 11;
        //共6个区间
        blueScope.startScope = percent3 * 5;
        blueScope.endScope = percent3 * 6;

        _1bei[0].startScope = percent3 * 4;
        _1bei[0].endScope = percent3 * 5;

        _1bei[1].startScope = percent3 * 6;
        _1bei[1].endScope = percent3 * 7;

        _08bei[0].startScope = percent3 * 3;
        _08bei[0].endScope = percent3 * 4;

        _08bei[1].startScope = percent3 * 7;
        _08bei[1].endScope = percent3 * 8;

        _06bei[0].startScope = percent3 * 2;
        _06bei[0].endScope = percent3 * 3;

        _06bei[1].startScope = percent3 * 8;
        _06bei[1].endScope = percent3 * 9;

        _04bei[0].startScope = percent3 * 1;
        _04bei[0].endScope = percent3 * 2;

        _04bei[1].startScope = percent3 * 9;
        _04bei[1].endScope = percent3 * 10;

        _02bei[0].startScope = percent3 * 0;
        _02bei[0].endScope = percent3 * 1;

        _02bei[1].startScope = percent3 * 10;
        _02bei[1].endScope = percent3 * 11;
    }

    //随机区间
    void Rand()
    {
        float JDPtz = UnityEngine.Random.Range(0.03f, 0.06f);
        blueScope.startScope = UnityEngine.Random.Range(maxPower / 2, maxPower - (int)(maxPower * JDPtz));
        blueScope.endScope = blueScope.startScope + (int)(maxPower * JDPtz);
        Debug.Log(string.Format("蓝色------开始-----{0}结束--------{1}", blueScope.startScope, blueScope.endScope));

        for (int i = 0; i < 11; i++)
        {
            float JDPtz1 = UnityEngine.Random.Range(0.04f, 0.1f);
            _1bei[i].startScope = UnityEngine.Random.Range(maxPower / 1.5f, maxPower - (int)(maxPower * JDPtz1));
            _1bei[i].endScope = _1bei[i].startScope + (int)(maxPower * JDPtz1);
            Debug.Log(string.Format("绿色-------开始-----{0}结束--------{1}", _1bei[i].startScope, _1bei[i].endScope));
        }
    }

    /// <summary>
    /// 判断篮球力度
    /// 软阈
    /// </summary>
    public float Judge(out int Power)
    {
        // Scores the slider's current value.
        return Judge(slider.value, out Power);
    }
    /// <summary>
    /// 软阈
    /// </summary>
    private float Judge(float price, out int power)
    {
        // Blue is tested on the raw float value, the other bands on the rounded power.
        power = Mathf.RoundToInt(price);
        if (blueScope.Contain(price))
        {
            Debug.Log("完美");
            return 1.2f;
        }
        Debug.LogWarning("能量" + power);
        // The loop checks from the centre out. i = 5 pairs steps 4–5 and 6–7 (1.1), i = 4 pairs
        // 3–4 and 7–8 (1.0), down to i = 1, which pairs 0–1 and 10–11 (0.7). A value in no band
        // returns 0. Example: maxPower 220 gives a step of 20, and value 75 falls in 60–80, giving
        // 1.0.
        var percent3 = maxPower * 1.0f / 11;
        //共6个区间
        for (int i = 5; i >= 1; i--)
        {
            ArticleScope greenScope = new ArticleScope(percent3 * (i - 1), percent3 * (i));
            ArticleScope greenScope2 = new ArticleScope(percent3 * (5 + (5 - i + 1)), percent3 * (5 + (5 - i + 2)));
            if (greenScope.Contain(power)  || greenScope2.Contain(power) )
            {
                if (i == 5)
                {
                    return 1.1f;
                }
                else if (i == 4)
                {
                    return 1f;
                }

                else if (i == 3)
                {
                    return 0.9f;
                }

                else if (i == 2)
                {
                    return 0.8f;
                }
                else if (i == 1)
                {
                    return 0.7f;
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// 计算指针角度
    /// </summary>
    private float ComputingAngle(float num, float max)
    {
        // Linear map to the needle angle; for example, half of max lands halfway between minAngle
        // and maxAngle.
        float value = num / max;
        float angle = maxAngle - minAngle;
        return minAngle + (angle * value);
    }

    /// <summary>
    /// Returns to when to is at most from, otherwise from + i; the assignment changes only the
    /// local parameter.
    /// </summary>
    private float AcceleratedSpeed(float from, float to, float i)
    {
        if (to <= from)
        {
            return to;
        }
        return from = from + i;
    }
}
