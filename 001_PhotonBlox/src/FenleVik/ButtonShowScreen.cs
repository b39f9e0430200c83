/*
 * Shows the screen named screenID when the pointer is pressed on this object, hiding other screens
 * if hideOthers is set; an empty or null id ignores the press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FenleVik
{
    public class ButtonShowScreen : MonoBehaviour, IPointerDownHandler
    {
        public int screenIdx = 0;
        public string screenID = "Start";
        public bool hideOthers = true;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!string.IsNullOrEmpty(screenID))
            {
                Screen.Show(screenID, hideOthers);
            }
        }
    }
}
