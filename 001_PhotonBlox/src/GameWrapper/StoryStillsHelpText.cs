/*
 * Draws the Enter and Escape hint labels in their set rectangles whenever GameConfig has help
 * enabled.
 */
using UnityEngine;

namespace GameWrapper
{
    public class StoryStillsHelpText : MonoBehaviour
    {
        public GUIStyle guiStyle;
        public Rect NextHelpRect;
        public Rect SkipHelpRect;

        void OnGUI()
        {
            // Lower depth draws on top of other OnGUI output.
            GUI.depth = -1;

            if (GameConfig.Instance.HelpEnabled)
            {
                GUI.Label(NextHelpRect, "Enter:  Next", guiStyle);
                GUI.Label(SkipHelpRect, "Escape: Skip", guiStyle);
            }

        }
    }
}
