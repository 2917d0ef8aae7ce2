// Stand-in for Unity's Android player classes (not Unity's code): the running activity, which the
// ads plug-in is handed and finishes.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        /// <summary>
        /// Ends the activity, and with it the game.
        /// </summary>
        public void finish()
        {
            Application.Quit();
        }
    }
}
