/*
 * The FenleVik face of a UIScreen: it sits on the same object and tells listeners when screens are
 * shown or hidden. The static Show and Hide open and close screens through UIScreen's statics and
 * then raise onScreenShow or onScreenHide; showing with hideOthers raises onHideAll first. Hide can
 * wait a delay before closing the screen. The screen's id and persistence are its UIScreen's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FenleVik
{
    [RequireComponent(typeof(UIScreen))]
    public class Screen : MonoBehaviour
    {
        [Serializable]
        public class ScreenShowEvent : UnityEvent<Screen, object[]> { }
        [Serializable]
        public class ScreenHideEvent : UnityEvent<Screen> { }

        public static ScreenShowEvent onScreenShow = new ScreenShowEvent();
        public static ScreenHideEvent onScreenHide = new ScreenHideEvent();
        public static UnityEvent onHideAll = new UnityEvent();

        private static List<Screen> screens = new List<Screen>();

        private UIScreen mUI;
        public UIScreen ui
        {
            get
            {
                if (mUI == null)
                    mUI = GetComponent<UIScreen>();
                return mUI;
            }
        }

        public string id { get { return ui.id; } }
        public bool isPersistent { get { return ui.isPersistent; } }

        void Awake()
        {
            screens.Add(this);
        }

        void OnDestroy()
        {
            screens.Remove(this);
        }

        public static void Show(string id, bool hideOthers)
        {
            if (hideOthers)
                onHideAll.Invoke();

            UIScreen shown = UIScreen.Show(id, hideOthers);

            // A UIScreen template without a Screen gets one, so every shown screen is reported.
            Screen screen = shown.GetComponent<Screen>();
            if (screen == null)
                screen = shown.gameObject.AddComponent<Screen>();

            onScreenShow.Invoke(screen, null);
        }

        public static void Hide(string id, float delay)
        {
            Screen screen = Find(id);
            if (screen != null && delay > 0)
                screen.StartCoroutine(HideAfter(id, delay));
            else
                HideNow(id);
        }

        public static bool IsVisible(string id)
        {
            Screen screen = Find(id);
            return screen != null && screen.ui.isVisible;
        }

        private static Screen Find(string id)
        {
            for (int i = 0; i < screens.Count; i++)
            {
                if (screens[i].id == id)
                    return screens[i];
            }
            return null;
        }

        private static IEnumerator HideAfter(string id, float delay)
        {
            yield return new WaitForSeconds(delay);
            HideNow(id);
        }

        private static void HideNow(string id)
        {
            Screen screen = Find(id);
            UIScreen.Hide(id);
            if (screen != null)
                onScreenHide.Invoke(screen);
        }
    }
}
