// Stand-in for the game's Android activity (com.unity3d.player.UnityPlayerActivity and the methods
// the game's own activity adds): the UI thread and the app restart.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        /// <summary>How many times the game asked the app to restart.</summary>
        public static int Restarts;

        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            runnable();
        }

        public void ReStartApp()
        {
            Restarts++;
        }
    }
}
