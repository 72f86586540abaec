/*
 * Shows a highlight image over one target RectTransform and filters raycasts on the mask. AddRect
 * and AddCircle move the bg image onto the target, pick the matching sprite and record the target.
 * AddAll hides the whole object instead. IsRaycastLocationValid returns false inside the target's
 * rect, so taps there pass through the mask to the target and taps elsewhere are blocked.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// 多矩形透视方案
public class MutiRect : MonoBehaviour, ICanvasRaycastFilter
{
    public GameObject bg;
    public Sprite Rect_Sprite;
    public Sprite Circle_Sprite;

    private RectTransform currTransform;
    public void AddRect(RectTransform rectTransform)
    {
        gameObject.SetActive(true);
        bg.transform.position = rectTransform.position;
        bg.GetComponent<Image>().sprite = Rect_Sprite;
        currTransform = rectTransform;
    }
    public void AddCircle(RectTransform rectTransform)
    {
        bg.transform.position = rectTransform.position;
        gameObject.SetActive(true);
        bg.GetComponent<Image>().sprite = Circle_Sprite;
        currTransform = rectTransform;
    }
    public void AddAll()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Converts a world rect into fractions of the main orthographic camera's view. With
    /// orthographicSize 5 the view is 10 units high, so a rect at the bottom edge gets y 0 and one
    /// 5 units above it gets y 0.5.
    /// </summary>
    public static Rect WorldSpaceRectToMaskRelateveSpace(Rect worldSpaceRect)
    {
        var canvasSpaceRect = new Rect();
        float height = Camera.main.orthographicSize * 2;
        float width = height * Screen.width / Screen.height;

        var bottomLeft = Camera.main.transform.position.x - width * 0.5f;
        var bottomBottom = Camera.main.transform.position.y - height * 0.5f;

        canvasSpaceRect.x = (worldSpaceRect.x - bottomLeft) / width;
        canvasSpaceRect.y = (worldSpaceRect.y - bottomBottom) / height;

        canvasSpaceRect.width = worldSpaceRect.width / width;
        canvasSpaceRect.height = worldSpaceRect.height / height;
        return canvasSpaceRect;
    }
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // currTransform must be set by AddRect or AddCircle first, or this throws.
        bool isContain = RectTransformUtility.ScreenPointToLocalPointInRectangle(currTransform, screenPoint, eventCamera, out Vector2 pos);
        Debug.Log(currTransform.rect.ToString() + " ---" + pos.ToString());
        Rect result = currTransform.GetComponent<RectTransform>().rect;
        if (result.Contains(pos))
        {
            return false;
        }
        return true;
    }
}
