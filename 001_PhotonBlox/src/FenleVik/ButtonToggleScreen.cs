/*
 * Flips the visibility of the screen named screenID when the pointer is pressed: a visible screen
 * is hidden after delay seconds, and a hidden one is shown, hiding the others if hideOthers is
 * set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FenleVik
{
    public class ButtonToggleScreen : MonoBehaviour, IPointerDownHandler
    {
        public int screenIdx = 0;
        public string screenID = "Start";
        [Range(0, 60)]
        public float delay = 0f;
        public bool hideOthers = true;

        public void OnPointerDown(PointerEventData eventData)
        {
            // An empty or null id ignores the press.
            if (!string.IsNullOrEmpty(screenID))
            {
                if (Screen.IsVisible(screenID))
                {
                    Screen.Hide(screenID, delay);
                }
                else
                {
                    Screen.Show(screenID, hideOthers);
                }
            }
        }
    }
}
