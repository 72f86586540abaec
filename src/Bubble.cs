/*
 * Spawns a clickable bubble on the home panel that drifts back and forth between a low band and
 * the top of the screen. Start picks the first direction and start point, then Move chains
 * 30-second linear tweens, flipping direction after each leg. Screen pixels are converted to the
 * home panel's local space with the camera named "Camera". Claiming the award destroys the bubble
 * and asks BubbleManager for the next one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 气泡
/// </summary>
public class Bubble : MonoBehaviour
{
    int HBMoney;
    GetEnmu enmu;
    /// <summary>
    /// 向上或向下移动
    /// </summary>
    bool isUpOrDown;
    public bool isBag;
    Camera Camera;

    void Start()
    {
        Camera = GameObject.Find("Camera").GetComponent<Camera>();
        isUpOrDown = Random.Range(0, 2) == 0;
        // isBag is set by BubbleManager right after AddComponent, before Start runs, so bag
        // bubbles draw from the larger award range.
        HBMoney = isBag ? (int)GameManager.BubbleHBMaxAward.Range() : (int)GameManager.BubbleHBMinAward.Range();
        Vector2 startPosition = Vector3.zero;
        if (isUpOrDown)
        {
            startPosition = new Vector3(Random.Range(0, Screen.width), 222, 0);
        }
        else
        {
            startPosition = new Vector3(Random.Range(0, Screen.width), Screen.height, 0);
        }
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.Get.GetPanel<HomeMainPlane>().transform as RectTransform, startPosition, Camera, out startPosition);
        transform.localPosition = startPosition;
        Move();
        gameObject.AddComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.Get.OpenUI<HbNewAwardPanel>(new HbNewAwardPanelData()
            {
                HbNewAwardPaneEnum = HbNewAwardPaneEnum.Bubble,
                GetAction = () =>
                {
                    Destroy(gameObject);
                    BubbleManager.ins.Generate();
                }
            });
        });
    }

    /// <summary>
    /// 气泡上下往返移动
    /// </summary>
    void Move()
    {
        Debug.Log("高度" + Screen.height);
        Vector2 targetPosition = Vector3.zero;
        if (isUpOrDown)
        {
            targetPosition = new Vector3(Random.Range(0, Screen.width), Screen.height, 0);
        }
        else
        {
            // Downward legs end at y 270 and only in the left half of the screen, because the
            // random x is halved.
            targetPosition = new Vector3(Random.Range(0, Screen.width) / 2, 270, 0);
        }
        isUpOrDown = !isUpOrDown;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.Get.GetPanel<HomeMainPlane>().transform as RectTransform, targetPosition, Camera, out targetPosition);
        transform.DOLocalMove(targetPosition, 30).SetEase(Ease.Linear).OnComplete(() => Move());
    }
}
