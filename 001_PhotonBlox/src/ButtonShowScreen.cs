/*
 * On pointer down, opens the screen named screenID through UIScreen, hiding all others first when
 * hideOthers is set. An empty ID does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonShowScreen : MonoBehaviour, IPointerDownHandler
{
    public int screenIdx;

    public string screenID = "Start";

    public bool hideOthers = true;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(!string.IsNullOrEmpty(screenID))
        {
            UIScreen.Show(screenID, hideOthers);
        }
    }
}
