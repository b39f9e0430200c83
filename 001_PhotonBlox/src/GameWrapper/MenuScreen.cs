/*
 * Base of the menu screens (main menu, splash, options). Awake gives the screen its access to the
 * persistent MenuSoundsPlayer; the screens override Awake, Start and OnQuitButtonClicked.
 */
using UnityEngine;

namespace GameWrapper
{
    public class MenuScreen : MonoBehaviour
    {
        protected MenuSoundsManager _menuSoundsManager;

        public virtual void Awake()
        {
            _menuSoundsManager = new MenuSoundsManager();
        }

        public virtual void Start()
        {
        }

        public virtual void OnQuitButtonClicked()
        {
        }
    }
}
