/*
 * Raises onDestroy when this object is destroyed during play, then drops all listeners so none of
 * them can fire again.
 */
using Events = UnityEngine.Events;
using UnityEngine;

public class DestroyListener : MonoBehaviour
{
    public Events.UnityEvent onDestroy = new Events.UnityEvent();

    void OnDestroy()
    {
        if (Application.isPlaying && onDestroy != null)
        {
            onDestroy.Invoke();
            onDestroy.RemoveAllListeners();
        }
    }
}
