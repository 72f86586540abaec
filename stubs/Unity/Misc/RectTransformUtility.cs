// Stand-in for UnityEngine.RectTransformUtility and UnityEngine.ICanvasRaycastFilter (Unity engine).
// Screen pixels map to the UI's world space with the screen's centre at the world origin (a
// full-screen canvas at the origin), so a point converts with the rect's InverseTransformPoint.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0f);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
