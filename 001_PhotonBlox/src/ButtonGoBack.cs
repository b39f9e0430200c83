/*
 * On pointer down, returns to the previous UIScreen, or opens fallBackID when the history yields
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonGoBack : MonoBehaviour, IPointerDownHandler
{
    public int screenIdx;
    public string fallBackID = "Home";

    public void OnPointerDown(PointerEventData eventData)
    {
        UIScreen.GoBack(fallBackID);
    }
}
