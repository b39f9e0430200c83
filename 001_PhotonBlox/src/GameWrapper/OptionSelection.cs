/*
 * Reports which options control was selected. The EventSystem calls OnSelect when the element
 * gains selection, and it passes OptionName to the callback that Options assigns in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace GameWrapper
{
    public class OptionSelection : MonoBehaviour, ISelectHandler
    {
        public delegate void SelectionCallback(Names selectionName);

        public enum Names
        {
            Quit,
            Fx,
            Music,
            Speech,
            Help
        };

        public Names OptionName;
        public SelectionCallback OnSelectionCallback;

        #region ISelectHandler implementation
        public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
        {
            // Nothing happens if no callback has been assigned.
            if (OnSelectionCallback != null)
            {
                OnSelectionCallback(OptionName);
            }
        }
        #endregion
    }
}
