/*
 * Hides the screen named screenID after delay seconds, from 0 to 60, when the pointer is pressed
 * on this object; an empty or null id ignores the press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FenleVik
{
    public class ButtonHideScreen : MonoBehaviour, IPointerDownHandler
    {
        public int screenIdx = 0;
        public string screenID = "Start";
        [Range(0, 60)]
        public float delay = 0f;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!string.IsNullOrEmpty(screenID))
            {
                Screen.Hide(screenID, delay);
            }
        }
    }
}
