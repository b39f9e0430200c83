/*
 * Gives menu screens the persistent MenuSoundsPlayer. The player lives on its own object that
 * survives scene loads, so it is found in the scene the first time it is asked for.
 */
using UnityEngine;

namespace GameWrapper
{
    public class MenuSoundsManager
    {
        private MenuSoundsPlayer mPlayer;

        public MenuSoundsPlayer MenuSoundsPlayer
        {
            get
            {
                if (mPlayer == null)
                    mPlayer = Object.FindObjectOfType(typeof(MenuSoundsPlayer)) as MenuSoundsPlayer;
                return mPlayer;
            }
        }
    }
}
