// Stand-in for namespaces the game imports but takes nothing from: UnityEngine.Assertions,
// UnityEngine.SocialPlatforms, UnityEngine.U2D (Unity engine) and Unity.Notifications.Android
// (Unity's mobile notifications package). A namespace exists in a built assembly only with a type
// in it, so each holds one empty internal marker.
namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.U2D
{
    internal static class NamespaceMarker
    {
    }
}

namespace Unity.Notifications.Android
{
    internal static class NamespaceMarker
    {
    }
}
