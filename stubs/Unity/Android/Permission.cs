// Stand-in for UnityEngine.Android.Permission (Unity engine): runtime permissions answer from a
// set kept here. A request is granted at once, as on a phone whose user taps "allow".
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";
        public const string FineLocation = "android.permission.ACCESS_FINE_LOCATION";

        private static readonly HashSet<string> granted = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission)
        {
            lock (granted)
                return granted.Contains(permission);
        }

        public static void RequestUserPermission(string permission)
        {
            lock (granted)
                granted.Add(permission);
        }
    }
}
