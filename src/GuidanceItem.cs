/*
 * Each GuidanceItem registers under its Id on Awake. Next hides it, moves GuidanceManager to the
 * next Id and starts that step.
 */
using UnityEngine;
public enum GuidanceItemEnum
{
    Rect,
    Circle,
    All,
}
public class GuidanceItem : MonoBehaviour
{
    public int Id;
    public GuidanceItemEnum GuidanceItemEnum = GuidanceItemEnum.Circle;
    private void Awake()
    {
        UnityDoDesSingle<GuidanceManager>.Get.Add(this);
    }
    public void Next()
    {
        gameObject.SetActive(false);
        UnityDoDesSingle<GuidanceManager>.Get.NextGuid();
        UnityDoDesSingle<GuidanceManager>.Get.StartGuid();
    }
}
